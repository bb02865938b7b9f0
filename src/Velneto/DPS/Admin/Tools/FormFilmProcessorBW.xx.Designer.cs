using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Admin.Tools
{
    partial class FormFilmProcessorLog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueResults = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.InstructionBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.sidePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDminC = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtLDC = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtHDC = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDmaxC = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDminM = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtLDM = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtHDM = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDmaxM = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDminY = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtLDY = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtHDY = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtDmaxY = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtXbyb = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblDmin = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLD = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblHD = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDmax = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblXbYb = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDminC = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDminM = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDminY = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueLDC = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueLDM = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueLDY = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueHDC = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueHDM = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueHDY = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDmaxC = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDmaxM = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDmaxY = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueXbyb = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblResults = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblBatchNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueBatchNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.valueDate = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblCyan = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblMagenta = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblYellow = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormFilmProcessorLog.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormFilmProcessorLog.lblTitle";
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "FormFilmProcessorLog.lblInformation";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
            this.txtInstructionTitle.IdentifierForControl = null;
            this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
            this.txtInstructionTitle.Name = "txtInstructionTitle";
            this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
            this.txtInstructionTitle.StaticContentControl = true;
            this.txtInstructionTitle.TabIndex = 202;
            this.txtInstructionTitle.Text = "label";
            this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.TextAlignLocked = false;
            this.txtInstructionTitle.TextColorKey = null;
            this.txtInstructionTitle.TextDatabaseKey = "FormFilmProcessorLog.lblInformation";
            this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = 255;
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueResults
            // 
            this.valueResults.DatabaseKey = "Common.PleaseWait";
            this.valueResults.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueResults.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueResults.ForeColor = System.Drawing.Color.Black;
            this.valueResults.IdentifierForControl = null;
            this.valueResults.Location = new System.Drawing.Point(818, 213);
            this.valueResults.Name = "valueResults";
            this.valueResults.Size = new System.Drawing.Size(183, 120);
            this.valueResults.StaticContentControl = true;
            this.valueResults.TabIndex = 200;
            this.valueResults.Text = "label";
            this.valueResults.TextAlignLocked = false;
            this.valueResults.TextColorKey = null;
            this.valueResults.TextDatabaseKey = "Common.PleaseWait";
            this.valueResults.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueResults.TextMargin = 0;
            this.valueResults.TextOpacity = 255;
            this.valueResults.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueResults.TextUseParentText = true;
            this.valueResults.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // InstructionBox
            // 
            this.InstructionBox.DatabaseKey = "FormScanFilm.InstructionBox";
            this.InstructionBox.Location = new System.Drawing.Point(673, 108);
            this.InstructionBox.Name = "InstructionBox";
            this.InstructionBox.Size = new System.Drawing.Size(333, 225);
            this.InstructionBox.TabIndex = 201;
            // 
            // sidePanel
            // 
            this.sidePanel.DatabaseKey = "FormScanFilm.TabBase-long";
            this.sidePanel.Location = new System.Drawing.Point(657, 60);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(367, 690);
            this.sidePanel.TabIndex = 203;
            // 
            // txtDminC
            // 
            this.txtDminC.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.txtDminC.Location = new System.Drawing.Point(107, 128);
            this.txtDminC.Name = "txtDminC";
            this.txtDminC.Size = new System.Drawing.Size(62, 26);
            this.txtDminC.TabIndex = 205;
            // 
            // txtLDC
            // 
            this.txtLDC.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.txtLDC.Location = new System.Drawing.Point(107, 170);
            this.txtLDC.Name = "txtLDC";
            this.txtLDC.Size = new System.Drawing.Size(62, 26);
            this.txtLDC.TabIndex = 206;
            // 
            // txtHDC
            // 
            this.txtHDC.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.txtHDC.Location = new System.Drawing.Point(107, 212);
            this.txtHDC.Name = "txtHDC";
            this.txtHDC.Size = new System.Drawing.Size(62, 26);
            this.txtHDC.TabIndex = 207;
            // 
            // txtDmaxC
            // 
            this.txtDmaxC.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.txtDmaxC.Location = new System.Drawing.Point(107, 254);
            this.txtDmaxC.Name = "txtDmaxC";
            this.txtDmaxC.Size = new System.Drawing.Size(62, 26);
            this.txtDmaxC.TabIndex = 208;
            // 
            // txtDminM
            // 
            this.txtDminM.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldPink";
            this.txtDminM.Location = new System.Drawing.Point(191, 128);
            this.txtDminM.Name = "txtDminM";
            this.txtDminM.Size = new System.Drawing.Size(62, 26);
            this.txtDminM.TabIndex = 209;
            // 
            // txtLDM
            // 
            this.txtLDM.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldPink";
            this.txtLDM.Location = new System.Drawing.Point(191, 170);
            this.txtLDM.Name = "txtLDM";
            this.txtLDM.Size = new System.Drawing.Size(62, 26);
            this.txtLDM.TabIndex = 210;
            // 
            // txtHDM
            // 
            this.txtHDM.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldPink";
            this.txtHDM.Location = new System.Drawing.Point(191, 212);
            this.txtHDM.Name = "txtHDM";
            this.txtHDM.Size = new System.Drawing.Size(62, 26);
            this.txtHDM.TabIndex = 211;
            // 
            // txtDmaxM
            // 
            this.txtDmaxM.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldPink";
            this.txtDmaxM.Location = new System.Drawing.Point(191, 254);
            this.txtDmaxM.Name = "txtDmaxM";
            this.txtDmaxM.Size = new System.Drawing.Size(62, 26);
            this.txtDmaxM.TabIndex = 212;
            // 
            // txtDminY
            // 
            this.txtDminY.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldYellow";
            this.txtDminY.Location = new System.Drawing.Point(273, 128);
            this.txtDminY.Name = "txtDminY";
            this.txtDminY.Size = new System.Drawing.Size(62, 26);
            this.txtDminY.TabIndex = 213;
            // 
            // txtLDY
            // 
            this.txtLDY.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldYellow";
            this.txtLDY.Location = new System.Drawing.Point(273, 170);
            this.txtLDY.Name = "txtLDY";
            this.txtLDY.Size = new System.Drawing.Size(62, 26);
            this.txtLDY.TabIndex = 214;
            // 
            // txtHDY
            // 
            this.txtHDY.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldYellow";
            this.txtHDY.Location = new System.Drawing.Point(273, 212);
            this.txtHDY.Name = "txtHDY";
            this.txtHDY.Size = new System.Drawing.Size(62, 26);
            this.txtHDY.TabIndex = 215;
            // 
            // txtDmaxY
            // 
            this.txtDmaxY.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldYellow";
            this.txtDmaxY.Location = new System.Drawing.Point(273, 254);
            this.txtDmaxY.Name = "txtDmaxY";
            this.txtDmaxY.Size = new System.Drawing.Size(62, 26);
            this.txtDmaxY.TabIndex = 216;
            // 
            // txtXbyb
            // 
            this.txtXbyb.DatabaseKey = "FormManageFilmProcessorLog.DisplayFieldYellow";
            this.txtXbyb.Location = new System.Drawing.Point(273, 296);
            this.txtXbyb.Name = "txtXbyb";
            this.txtXbyb.Size = new System.Drawing.Size(62, 26);
            this.txtXbyb.TabIndex = 217;
            // 
            // lblDmin
            // 
            this.lblDmin.DatabaseKey = "FormFilmProcessorLog.Dmin";
            this.lblDmin.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDmin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDmin.ForeColor = System.Drawing.Color.Black;
            this.lblDmin.IdentifierForControl = null;
            this.lblDmin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDmin.Location = new System.Drawing.Point(31, 128);
            this.lblDmin.Name = "lblDmin";
            this.lblDmin.Size = new System.Drawing.Size(70, 26);
            this.lblDmin.StaticContentControl = true;
            this.lblDmin.TabIndex = 218;
            this.lblDmin.Text = "label";
            this.lblDmin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDmin.TextAlignLocked = false;
            this.lblDmin.TextColorKey = null;
            this.lblDmin.TextDatabaseKey = "FormFilmProcessorLog.Dmin";
            this.lblDmin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDmin.TextMargin = 0;
            this.lblDmin.TextOpacity = 255;
            this.lblDmin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDmin.TextUseParentText = true;
            this.lblDmin.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblLD
            // 
            this.lblLD.DatabaseKey = "FormFilmProcessorLog.LD";
            this.lblLD.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblLD.ForeColor = System.Drawing.Color.Black;
            this.lblLD.IdentifierForControl = null;
            this.lblLD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLD.Location = new System.Drawing.Point(31, 170);
            this.lblLD.Name = "lblLD";
            this.lblLD.Size = new System.Drawing.Size(70, 26);
            this.lblLD.StaticContentControl = true;
            this.lblLD.TabIndex = 219;
            this.lblLD.Text = "label";
            this.lblLD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLD.TextAlignLocked = false;
            this.lblLD.TextColorKey = null;
            this.lblLD.TextDatabaseKey = "FormFilmProcessorLog.LD";
            this.lblLD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblLD.TextMargin = 0;
            this.lblLD.TextOpacity = 255;
            this.lblLD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLD.TextUseParentText = true;
            this.lblLD.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblHD
            // 
            this.lblHD.DatabaseKey = "FormFilmProcessorLog.HD";
            this.lblHD.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHD.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblHD.ForeColor = System.Drawing.Color.Black;
            this.lblHD.IdentifierForControl = null;
            this.lblHD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHD.Location = new System.Drawing.Point(31, 212);
            this.lblHD.Name = "lblHD";
            this.lblHD.Size = new System.Drawing.Size(70, 26);
            this.lblHD.StaticContentControl = true;
            this.lblHD.TabIndex = 220;
            this.lblHD.Text = "label";
            this.lblHD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblHD.TextAlignLocked = false;
            this.lblHD.TextColorKey = null;
            this.lblHD.TextDatabaseKey = "FormFilmProcessorLog.HD";
            this.lblHD.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblHD.TextMargin = 0;
            this.lblHD.TextOpacity = 255;
            this.lblHD.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblHD.TextUseParentText = true;
            this.lblHD.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDmax
            // 
            this.lblDmax.DatabaseKey = "FormFilmProcessorLog.Dmax";
            this.lblDmax.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDmax.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDmax.ForeColor = System.Drawing.Color.Black;
            this.lblDmax.IdentifierForControl = null;
            this.lblDmax.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDmax.Location = new System.Drawing.Point(31, 254);
            this.lblDmax.Name = "lblDmax";
            this.lblDmax.Size = new System.Drawing.Size(70, 26);
            this.lblDmax.StaticContentControl = true;
            this.lblDmax.TabIndex = 221;
            this.lblDmax.Text = "label";
            this.lblDmax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDmax.TextAlignLocked = false;
            this.lblDmax.TextColorKey = null;
            this.lblDmax.TextDatabaseKey = "FormFilmProcessorLog.Dmax";
            this.lblDmax.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDmax.TextMargin = 0;
            this.lblDmax.TextOpacity = 255;
            this.lblDmax.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDmax.TextUseParentText = true;
            this.lblDmax.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblXbYb
            // 
            this.lblXbYb.DatabaseKey = "FormFilmProcessorLog.XbYb";
            this.lblXbYb.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXbYb.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblXbYb.ForeColor = System.Drawing.Color.Black;
            this.lblXbYb.IdentifierForControl = null;
            this.lblXbYb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblXbYb.Location = new System.Drawing.Point(31, 296);
            this.lblXbYb.Name = "lblXbYb";
            this.lblXbYb.Size = new System.Drawing.Size(70, 26);
            this.lblXbYb.StaticContentControl = true;
            this.lblXbYb.TabIndex = 222;
            this.lblXbYb.Text = "label";
            this.lblXbYb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblXbYb.TextAlignLocked = false;
            this.lblXbYb.TextColorKey = null;
            this.lblXbYb.TextDatabaseKey = "FormFilmProcessorLog.XbYb";
            this.lblXbYb.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblXbYb.TextMargin = 0;
            this.lblXbYb.TextOpacity = 255;
            this.lblXbYb.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblXbYb.TextUseParentText = true;
            this.lblXbYb.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDminC
            // 
            this.valueDminC.DatabaseKey = null;
            this.valueDminC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDminC.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminC.ForeColor = System.Drawing.Color.White;
            this.valueDminC.IdentifierForControl = null;
            this.valueDminC.Location = new System.Drawing.Point(112, 132);
            this.valueDminC.Name = "valueDminC";
            this.valueDminC.Size = new System.Drawing.Size(52, 16);
            this.valueDminC.StaticContentControl = true;
            this.valueDminC.TabIndex = 223;
            this.valueDminC.Text = "DminC";
            this.valueDminC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDminC.TextAlignLocked = false;
            this.valueDminC.TextColorKey = "Text.Black";
            this.valueDminC.TextDatabaseKey = null;
            this.valueDminC.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminC.TextMargin = 0;
            this.valueDminC.TextOpacity = 255;
            this.valueDminC.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDminC.TextUseParentText = true;
            this.valueDminC.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDminM
            // 
            this.valueDminM.DatabaseKey = null;
            this.valueDminM.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDminM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminM.ForeColor = System.Drawing.Color.White;
            this.valueDminM.IdentifierForControl = null;
            this.valueDminM.Location = new System.Drawing.Point(196, 133);
            this.valueDminM.Name = "valueDminM";
            this.valueDminM.Size = new System.Drawing.Size(52, 16);
            this.valueDminM.StaticContentControl = true;
            this.valueDminM.TabIndex = 224;
            this.valueDminM.Text = "DminM";
            this.valueDminM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDminM.TextAlignLocked = false;
            this.valueDminM.TextColorKey = "Text.Black";
            this.valueDminM.TextDatabaseKey = null;
            this.valueDminM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminM.TextMargin = 0;
            this.valueDminM.TextOpacity = 255;
            this.valueDminM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDminM.TextUseParentText = true;
            this.valueDminM.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDminY
            // 
            this.valueDminY.DatabaseKey = null;
            this.valueDminY.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDminY.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminY.ForeColor = System.Drawing.Color.White;
            this.valueDminY.IdentifierForControl = null;
            this.valueDminY.Location = new System.Drawing.Point(278, 133);
            this.valueDminY.Name = "valueDminY";
            this.valueDminY.Size = new System.Drawing.Size(52, 16);
            this.valueDminY.StaticContentControl = true;
            this.valueDminY.TabIndex = 225;
            this.valueDminY.Text = "DminY";
            this.valueDminY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDminY.TextAlignLocked = false;
            this.valueDminY.TextColorKey = "Text.Black";
            this.valueDminY.TextDatabaseKey = null;
            this.valueDminY.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDminY.TextMargin = 0;
            this.valueDminY.TextOpacity = 255;
            this.valueDminY.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDminY.TextUseParentText = true;
            this.valueDminY.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueLDC
            // 
            this.valueLDC.DatabaseKey = null;
            this.valueLDC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueLDC.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDC.ForeColor = System.Drawing.Color.White;
            this.valueLDC.IdentifierForControl = null;
            this.valueLDC.Location = new System.Drawing.Point(112, 175);
            this.valueLDC.Name = "valueLDC";
            this.valueLDC.Size = new System.Drawing.Size(52, 16);
            this.valueLDC.StaticContentControl = true;
            this.valueLDC.TabIndex = 226;
            this.valueLDC.Text = "LDC";
            this.valueLDC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueLDC.TextAlignLocked = false;
            this.valueLDC.TextColorKey = "Text.Black";
            this.valueLDC.TextDatabaseKey = null;
            this.valueLDC.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDC.TextMargin = 0;
            this.valueLDC.TextOpacity = 255;
            this.valueLDC.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueLDC.TextUseParentText = true;
            this.valueLDC.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueLDM
            // 
            this.valueLDM.DatabaseKey = null;
            this.valueLDM.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueLDM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDM.ForeColor = System.Drawing.Color.White;
            this.valueLDM.IdentifierForControl = null;
            this.valueLDM.Location = new System.Drawing.Point(196, 175);
            this.valueLDM.Name = "valueLDM";
            this.valueLDM.Size = new System.Drawing.Size(52, 16);
            this.valueLDM.StaticContentControl = true;
            this.valueLDM.TabIndex = 227;
            this.valueLDM.Text = "LDM";
            this.valueLDM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueLDM.TextAlignLocked = false;
            this.valueLDM.TextColorKey = "Text.Black";
            this.valueLDM.TextDatabaseKey = null;
            this.valueLDM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDM.TextMargin = 0;
            this.valueLDM.TextOpacity = 255;
            this.valueLDM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueLDM.TextUseParentText = true;
            this.valueLDM.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueLDY
            // 
            this.valueLDY.DatabaseKey = null;
            this.valueLDY.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueLDY.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDY.ForeColor = System.Drawing.Color.White;
            this.valueLDY.IdentifierForControl = null;
            this.valueLDY.Location = new System.Drawing.Point(278, 175);
            this.valueLDY.Name = "valueLDY";
            this.valueLDY.Size = new System.Drawing.Size(52, 16);
            this.valueLDY.StaticContentControl = true;
            this.valueLDY.TabIndex = 228;
            this.valueLDY.Text = "LDY";
            this.valueLDY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueLDY.TextAlignLocked = false;
            this.valueLDY.TextColorKey = "Text.Black";
            this.valueLDY.TextDatabaseKey = null;
            this.valueLDY.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueLDY.TextMargin = 0;
            this.valueLDY.TextOpacity = 255;
            this.valueLDY.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueLDY.TextUseParentText = true;
            this.valueLDY.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueHDC
            // 
            this.valueHDC.DatabaseKey = null;
            this.valueHDC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueHDC.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDC.ForeColor = System.Drawing.Color.White;
            this.valueHDC.IdentifierForControl = null;
            this.valueHDC.Location = new System.Drawing.Point(112, 217);
            this.valueHDC.Name = "valueHDC";
            this.valueHDC.Size = new System.Drawing.Size(52, 16);
            this.valueHDC.StaticContentControl = true;
            this.valueHDC.TabIndex = 229;
            this.valueHDC.Text = "HDC";
            this.valueHDC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueHDC.TextAlignLocked = false;
            this.valueHDC.TextColorKey = "Text.Black";
            this.valueHDC.TextDatabaseKey = null;
            this.valueHDC.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDC.TextMargin = 0;
            this.valueHDC.TextOpacity = 255;
            this.valueHDC.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueHDC.TextUseParentText = true;
            this.valueHDC.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueHDM
            // 
            this.valueHDM.DatabaseKey = null;
            this.valueHDM.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueHDM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDM.ForeColor = System.Drawing.Color.White;
            this.valueHDM.IdentifierForControl = null;
            this.valueHDM.Location = new System.Drawing.Point(196, 217);
            this.valueHDM.Name = "valueHDM";
            this.valueHDM.Size = new System.Drawing.Size(52, 16);
            this.valueHDM.StaticContentControl = true;
            this.valueHDM.TabIndex = 230;
            this.valueHDM.Text = "HDM";
            this.valueHDM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueHDM.TextAlignLocked = false;
            this.valueHDM.TextColorKey = "Text.Black";
            this.valueHDM.TextDatabaseKey = null;
            this.valueHDM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDM.TextMargin = 0;
            this.valueHDM.TextOpacity = 255;
            this.valueHDM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueHDM.TextUseParentText = true;
            this.valueHDM.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueHDY
            // 
            this.valueHDY.DatabaseKey = null;
            this.valueHDY.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueHDY.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDY.ForeColor = System.Drawing.Color.White;
            this.valueHDY.IdentifierForControl = null;
            this.valueHDY.Location = new System.Drawing.Point(278, 217);
            this.valueHDY.Name = "valueHDY";
            this.valueHDY.Size = new System.Drawing.Size(52, 16);
            this.valueHDY.StaticContentControl = true;
            this.valueHDY.TabIndex = 231;
            this.valueHDY.Text = "HDY";
            this.valueHDY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueHDY.TextAlignLocked = false;
            this.valueHDY.TextColorKey = "Text.Black";
            this.valueHDY.TextDatabaseKey = null;
            this.valueHDY.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueHDY.TextMargin = 0;
            this.valueHDY.TextOpacity = 255;
            this.valueHDY.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueHDY.TextUseParentText = true;
            this.valueHDY.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDmaxC
            // 
            this.valueDmaxC.DatabaseKey = null;
            this.valueDmaxC.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDmaxC.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxC.ForeColor = System.Drawing.Color.White;
            this.valueDmaxC.IdentifierForControl = null;
            this.valueDmaxC.Location = new System.Drawing.Point(112, 259);
            this.valueDmaxC.Name = "valueDmaxC";
            this.valueDmaxC.Size = new System.Drawing.Size(52, 16);
            this.valueDmaxC.StaticContentControl = true;
            this.valueDmaxC.TabIndex = 232;
            this.valueDmaxC.Text = "DmaxC";
            this.valueDmaxC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDmaxC.TextAlignLocked = false;
            this.valueDmaxC.TextColorKey = "Text.Black";
            this.valueDmaxC.TextDatabaseKey = null;
            this.valueDmaxC.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxC.TextMargin = 0;
            this.valueDmaxC.TextOpacity = 255;
            this.valueDmaxC.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDmaxC.TextUseParentText = true;
            this.valueDmaxC.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDmaxM
            // 
            this.valueDmaxM.DatabaseKey = null;
            this.valueDmaxM.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDmaxM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxM.ForeColor = System.Drawing.Color.White;
            this.valueDmaxM.IdentifierForControl = null;
            this.valueDmaxM.Location = new System.Drawing.Point(196, 259);
            this.valueDmaxM.Name = "valueDmaxM";
            this.valueDmaxM.Size = new System.Drawing.Size(52, 16);
            this.valueDmaxM.StaticContentControl = true;
            this.valueDmaxM.TabIndex = 233;
            this.valueDmaxM.Text = "DmaxM";
            this.valueDmaxM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDmaxM.TextAlignLocked = false;
            this.valueDmaxM.TextColorKey = "Text.Black";
            this.valueDmaxM.TextDatabaseKey = null;
            this.valueDmaxM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxM.TextMargin = 0;
            this.valueDmaxM.TextOpacity = 255;
            this.valueDmaxM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDmaxM.TextUseParentText = true;
            this.valueDmaxM.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDmaxY
            // 
            this.valueDmaxY.DatabaseKey = null;
            this.valueDmaxY.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDmaxY.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxY.ForeColor = System.Drawing.Color.White;
            this.valueDmaxY.IdentifierForControl = null;
            this.valueDmaxY.Location = new System.Drawing.Point(278, 259);
            this.valueDmaxY.Name = "valueDmaxY";
            this.valueDmaxY.Size = new System.Drawing.Size(52, 16);
            this.valueDmaxY.StaticContentControl = true;
            this.valueDmaxY.TabIndex = 234;
            this.valueDmaxY.Text = "DmaxY";
            this.valueDmaxY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueDmaxY.TextAlignLocked = false;
            this.valueDmaxY.TextColorKey = "Text.Black";
            this.valueDmaxY.TextDatabaseKey = null;
            this.valueDmaxY.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDmaxY.TextMargin = 0;
            this.valueDmaxY.TextOpacity = 255;
            this.valueDmaxY.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDmaxY.TextUseParentText = true;
            this.valueDmaxY.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueXbyb
            // 
            this.valueXbyb.DatabaseKey = null;
            this.valueXbyb.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueXbyb.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueXbyb.ForeColor = System.Drawing.Color.White;
            this.valueXbyb.IdentifierForControl = null;
            this.valueXbyb.Location = new System.Drawing.Point(278, 301);
            this.valueXbyb.Name = "valueXbyb";
            this.valueXbyb.Size = new System.Drawing.Size(52, 16);
            this.valueXbyb.StaticContentControl = true;
            this.valueXbyb.TabIndex = 235;
            this.valueXbyb.Text = "XbYb";
            this.valueXbyb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.valueXbyb.TextAlignLocked = false;
            this.valueXbyb.TextColorKey = "Text.Black";
            this.valueXbyb.TextDatabaseKey = null;
            this.valueXbyb.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueXbyb.TextMargin = 0;
            this.valueXbyb.TextOpacity = 255;
            this.valueXbyb.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueXbyb.TextUseParentText = true;
            this.valueXbyb.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblResults
            // 
            this.lblResults.DatabaseKey = "FormFilmProcessorLog.lblResult";
            this.lblResults.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResults.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblResults.ForeColor = System.Drawing.Color.Black;
            this.lblResults.IdentifierForControl = null;
            this.lblResults.Location = new System.Drawing.Point(686, 213);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(126, 40);
            this.lblResults.StaticContentControl = true;
            this.lblResults.TabIndex = 236;
            this.lblResults.Text = "label";
            this.lblResults.TextAlignLocked = false;
            this.lblResults.TextColorKey = null;
            this.lblResults.TextDatabaseKey = "FormFilmProcessorLog.lblResult";
            this.lblResults.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblResults.TextMargin = 0;
            this.lblResults.TextOpacity = 255;
            this.lblResults.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblResults.TextUseParentText = true;
            this.lblResults.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblBatchNumber
            // 
            this.lblBatchNumber.DatabaseKey = "FormFilmProcessorLog.lblBatchNumber";
            this.lblBatchNumber.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBatchNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.lblBatchNumber.IdentifierForControl = null;
            this.lblBatchNumber.Location = new System.Drawing.Point(686, 129);
            this.lblBatchNumber.Name = "lblBatchNumber";
            this.lblBatchNumber.Size = new System.Drawing.Size(126, 40);
            this.lblBatchNumber.StaticContentControl = true;
            this.lblBatchNumber.TabIndex = 238;
            this.lblBatchNumber.Text = "label";
            this.lblBatchNumber.TextAlignLocked = false;
            this.lblBatchNumber.TextColorKey = null;
            this.lblBatchNumber.TextDatabaseKey = "FormFilmProcessorLog.lblBatchNumber";
            this.lblBatchNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblBatchNumber.TextMargin = 0;
            this.lblBatchNumber.TextOpacity = 255;
            this.lblBatchNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblBatchNumber.TextUseParentText = true;
            this.lblBatchNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueBatchNumber
            // 
            this.valueBatchNumber.DatabaseKey = "";
            this.valueBatchNumber.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueBatchNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueBatchNumber.ForeColor = System.Drawing.Color.Black;
            this.valueBatchNumber.IdentifierForControl = null;
            this.valueBatchNumber.Location = new System.Drawing.Point(818, 129);
            this.valueBatchNumber.Name = "valueBatchNumber";
            this.valueBatchNumber.Size = new System.Drawing.Size(183, 40);
            this.valueBatchNumber.StaticContentControl = true;
            this.valueBatchNumber.TabIndex = 237;
            this.valueBatchNumber.Text = "label";
            this.valueBatchNumber.TextAlignLocked = false;
            this.valueBatchNumber.TextColorKey = null;
            this.valueBatchNumber.TextDatabaseKey = "";
            this.valueBatchNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueBatchNumber.TextMargin = 0;
            this.valueBatchNumber.TextOpacity = 255;
            this.valueBatchNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueBatchNumber.TextUseParentText = true;
            this.valueBatchNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblDate
            // 
            this.lblDate.DatabaseKey = "FormFilmProcessorLog.lblDate";
            this.lblDate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDate.ForeColor = System.Drawing.Color.Black;
            this.lblDate.IdentifierForControl = null;
            this.lblDate.Location = new System.Drawing.Point(686, 171);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(126, 40);
            this.lblDate.StaticContentControl = true;
            this.lblDate.TabIndex = 240;
            this.lblDate.Text = "label";
            this.lblDate.TextAlignLocked = false;
            this.lblDate.TextColorKey = null;
            this.lblDate.TextDatabaseKey = "FormFilmProcessorLog.lblDate";
            this.lblDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblDate.TextMargin = 0;
            this.lblDate.TextOpacity = 255;
            this.lblDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDate.TextUseParentText = true;
            this.lblDate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // valueDate
            // 
            this.valueDate.DatabaseKey = "";
            this.valueDate.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDate.ForeColor = System.Drawing.Color.Black;
            this.valueDate.IdentifierForControl = null;
            this.valueDate.Location = new System.Drawing.Point(818, 171);
            this.valueDate.Name = "valueDate";
            this.valueDate.Size = new System.Drawing.Size(183, 40);
            this.valueDate.StaticContentControl = true;
            this.valueDate.TabIndex = 239;
            this.valueDate.Text = "label";
            this.valueDate.TextAlignLocked = false;
            this.valueDate.TextColorKey = null;
            this.valueDate.TextDatabaseKey = "";
            this.valueDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.valueDate.TextMargin = 0;
            this.valueDate.TextOpacity = 255;
            this.valueDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.valueDate.TextUseParentText = true;
            this.valueDate.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblCyan
            // 
            this.lblCyan.DatabaseKey = "FormFilmProcessorLog.Cyan";
            this.lblCyan.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCyan.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblCyan.ForeColor = System.Drawing.Color.Black;
            this.lblCyan.IdentifierForControl = null;
            this.lblCyan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCyan.Location = new System.Drawing.Point(112, 98);
            this.lblCyan.Name = "lblCyan";
            this.lblCyan.Size = new System.Drawing.Size(52, 26);
            this.lblCyan.StaticContentControl = true;
            this.lblCyan.TabIndex = 241;
            this.lblCyan.Text = "label";
            this.lblCyan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCyan.TextAlignLocked = false;
            this.lblCyan.TextColorKey = null;
            this.lblCyan.TextDatabaseKey = "FormFilmProcessorLog.Cyan";
            this.lblCyan.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblCyan.TextMargin = 0;
            this.lblCyan.TextOpacity = 255;
            this.lblCyan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCyan.TextUseParentText = true;
            this.lblCyan.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMagenta
            // 
            this.lblMagenta.DatabaseKey = "FormFilmProcessorLog.Magenta";
            this.lblMagenta.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMagenta.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblMagenta.ForeColor = System.Drawing.Color.Black;
            this.lblMagenta.IdentifierForControl = null;
            this.lblMagenta.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMagenta.Location = new System.Drawing.Point(196, 98);
            this.lblMagenta.Name = "lblMagenta";
            this.lblMagenta.Size = new System.Drawing.Size(52, 26);
            this.lblMagenta.StaticContentControl = true;
            this.lblMagenta.TabIndex = 242;
            this.lblMagenta.Text = "label";
            this.lblMagenta.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMagenta.TextAlignLocked = false;
            this.lblMagenta.TextColorKey = null;
            this.lblMagenta.TextDatabaseKey = "FormFilmProcessorLog.Magenta";
            this.lblMagenta.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblMagenta.TextMargin = 0;
            this.lblMagenta.TextOpacity = 255;
            this.lblMagenta.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMagenta.TextUseParentText = true;
            this.lblMagenta.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblYellow
            // 
            this.lblYellow.DatabaseKey = "FormFilmProcessorLog.Yellow";
            this.lblYellow.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblYellow.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblYellow.ForeColor = System.Drawing.Color.Black;
            this.lblYellow.IdentifierForControl = null;
            this.lblYellow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblYellow.Location = new System.Drawing.Point(278, 98);
            this.lblYellow.Name = "lblYellow";
            this.lblYellow.Size = new System.Drawing.Size(52, 26);
            this.lblYellow.StaticContentControl = true;
            this.lblYellow.TabIndex = 243;
            this.lblYellow.Text = "Y";
            this.lblYellow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblYellow.TextAlignLocked = false;
            this.lblYellow.TextColorKey = null;
            this.lblYellow.TextDatabaseKey = "FormFilmProcessorLog.Yellow";
            this.lblYellow.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.lblYellow.TextMargin = 0;
            this.lblYellow.TextOpacity = 255;
            this.lblYellow.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblYellow.TextUseParentText = true;
            this.lblYellow.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormManageFilmProcessorLog.StatusBox";
            this.borderPanel1.Location = new System.Drawing.Point(15, 60);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(630, 273);
            this.borderPanel1.TabIndex = 244;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.transparentLabel1.ForeColor = System.Drawing.Color.Black;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.Location = new System.Drawing.Point(12, 72);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(420, 26);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 245;
            this.transparentLabel1.Text = "Process Control Strip Measurements";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Control;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormFilmProcessorLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.lblXbYb);
            this.Controls.Add(this.lblDmax);
            this.Controls.Add(this.lblHD);
            this.Controls.Add(this.lblLD);
            this.Controls.Add(this.lblDmin);
            this.Controls.Add(this.lblCyan);
            this.Controls.Add(this.valueDmaxC);
            this.Controls.Add(this.valueHDC);
            this.Controls.Add(this.valueLDC);
            this.Controls.Add(this.valueDminC);
            this.Controls.Add(this.txtDmaxC);
            this.Controls.Add(this.txtHDC);
            this.Controls.Add(this.txtLDC);
            this.Controls.Add(this.txtDminC);
            this.Controls.Add(this.lblMagenta);
            this.Controls.Add(this.valueDmaxM);
            this.Controls.Add(this.valueHDM);
            this.Controls.Add(this.valueLDM);
            this.Controls.Add(this.valueDminM);
            this.Controls.Add(this.txtDmaxM);
            this.Controls.Add(this.txtHDM);
            this.Controls.Add(this.txtLDM);
            this.Controls.Add(this.txtDminM);
            this.Controls.Add(this.lblYellow);
            this.Controls.Add(this.valueXbyb);
            this.Controls.Add(this.valueDmaxY);
            this.Controls.Add(this.valueHDY);
            this.Controls.Add(this.valueLDY);
            this.Controls.Add(this.valueDminY);
            this.Controls.Add(this.txtXbyb);
            this.Controls.Add(this.txtDmaxY);
            this.Controls.Add(this.txtHDY);
            this.Controls.Add(this.txtLDY);
            this.Controls.Add(this.txtDminY);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.valueDate);
            this.Controls.Add(this.lblBatchNumber);
            this.Controls.Add(this.valueBatchNumber);
            this.Controls.Add(this.lblResults);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.valueResults);
            this.Controls.Add(this.InstructionBox);
            this.Controls.Add(this.sidePanel);
            this.Name = "FormFilmProcessorLog";
            this.Text = "FormFilmProcessorLog";
            this.Controls.SetChildIndex(this.sidePanel, 0);
            this.Controls.SetChildIndex(this.InstructionBox, 0);
            this.Controls.SetChildIndex(this.valueResults, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblResults, 0);
            this.Controls.SetChildIndex(this.valueBatchNumber, 0);
            this.Controls.SetChildIndex(this.lblBatchNumber, 0);
            this.Controls.SetChildIndex(this.valueDate, 0);
            this.Controls.SetChildIndex(this.lblDate, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.txtDminY, 0);
            this.Controls.SetChildIndex(this.txtLDY, 0);
            this.Controls.SetChildIndex(this.txtHDY, 0);
            this.Controls.SetChildIndex(this.txtDmaxY, 0);
            this.Controls.SetChildIndex(this.txtXbyb, 0);
            this.Controls.SetChildIndex(this.valueDminY, 0);
            this.Controls.SetChildIndex(this.valueLDY, 0);
            this.Controls.SetChildIndex(this.valueHDY, 0);
            this.Controls.SetChildIndex(this.valueDmaxY, 0);
            this.Controls.SetChildIndex(this.valueXbyb, 0);
            this.Controls.SetChildIndex(this.lblYellow, 0);
            this.Controls.SetChildIndex(this.txtDminM, 0);
            this.Controls.SetChildIndex(this.txtLDM, 0);
            this.Controls.SetChildIndex(this.txtHDM, 0);
            this.Controls.SetChildIndex(this.txtDmaxM, 0);
            this.Controls.SetChildIndex(this.valueDminM, 0);
            this.Controls.SetChildIndex(this.valueLDM, 0);
            this.Controls.SetChildIndex(this.valueHDM, 0);
            this.Controls.SetChildIndex(this.valueDmaxM, 0);
            this.Controls.SetChildIndex(this.lblMagenta, 0);
            this.Controls.SetChildIndex(this.txtDminC, 0);
            this.Controls.SetChildIndex(this.txtLDC, 0);
            this.Controls.SetChildIndex(this.txtHDC, 0);
            this.Controls.SetChildIndex(this.txtDmaxC, 0);
            this.Controls.SetChildIndex(this.valueDminC, 0);
            this.Controls.SetChildIndex(this.valueLDC, 0);
            this.Controls.SetChildIndex(this.valueHDC, 0);
            this.Controls.SetChildIndex(this.valueDmaxC, 0);
            this.Controls.SetChildIndex(this.lblCyan, 0);
            this.Controls.SetChildIndex(this.lblDmin, 0);
            this.Controls.SetChildIndex(this.lblLD, 0);
            this.Controls.SetChildIndex(this.lblHD, 0);
            this.Controls.SetChildIndex(this.lblDmax, 0);
            this.Controls.SetChildIndex(this.lblXbYb, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private TransparentLabel txtInstructionTitle;
        private TransparentLabel valueResults;
        private ImageBox InstructionBox;
        private ImageBox sidePanel;
        private ImageBox txtDminC;
        private ImageBox txtLDC;
        private ImageBox txtHDC;
        private ImageBox txtDmaxC;
        private ImageBox txtDminM;
        private ImageBox txtLDM;
        private ImageBox txtHDM;
        private ImageBox txtDmaxM;
        private ImageBox txtDminY;
        private ImageBox txtLDY;
        private ImageBox txtHDY;
        private ImageBox txtDmaxY;
        private ImageBox txtXbyb;
        private TransparentLabel lblDmin;
        private TransparentLabel lblLD;
        private TransparentLabel lblHD;
        private TransparentLabel lblDmax;
        private TransparentLabel lblXbYb;
        private TransparentLabel valueDminC;
        private TransparentLabel valueDminM;
        private TransparentLabel valueDminY;
        private TransparentLabel valueLDC;
        private TransparentLabel valueLDM;
        private TransparentLabel valueLDY;
        private TransparentLabel valueHDC;
        private TransparentLabel valueHDM;
        private TransparentLabel valueHDY;
        private TransparentLabel valueDmaxC;
        private TransparentLabel valueDmaxM;
        private TransparentLabel valueDmaxY;
        private TransparentLabel valueXbyb;
        private TransparentLabel lblResults;
        private TransparentLabel lblBatchNumber;
        private TransparentLabel valueBatchNumber;
        private TransparentLabel lblDate;
        private TransparentLabel valueDate;
        private TransparentLabel lblCyan;
        private TransparentLabel lblMagenta;
        private TransparentLabel lblYellow;
        private BorderPanel borderPanel1;
        private TransparentLabel transparentLabel1;

    }
}
