using Velneto.RetailPlatform.Gui.WinForm;
namespace Velneto.DPS.SimplePassports
{
    partial class FormSimplePassportBase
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
            this.VersionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SimpleBackgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.imgStepsProgress = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgSteps = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblStep2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStep1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStep3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStep1Info = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStep2Info = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblStep3Info = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnContinue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            this.VersionLabel.DatabaseKey = null;
            this.VersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationVersion;
            this.VersionLabel.ForeColor = System.Drawing.Color.White;
            this.VersionLabel.IdentifierForControl = null;
            this.VersionLabel.Location = new System.Drawing.Point(655, 750);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(350, 16);
            this.VersionLabel.StaticContentControl = true;
            this.VersionLabel.TabIndex = 23;
            this.VersionLabel.Text = "APEX Version....";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VersionLabel.TextAlignLocked = false;
            this.VersionLabel.TextColorKey = "Text.SimpleLabels";
            this.VersionLabel.TextDatabaseKey = null;
            this.VersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationVersion;
            this.VersionLabel.TextMargin = 0;
            this.VersionLabel.TextOpacity = byte.MaxValue;
            this.VersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.TextUseParentText = true;
            this.VersionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // SimpleBackgroundPanel
            // 
            this.SimpleBackgroundPanel.DatabaseKey = "FormSimplePassportBase.Background";
            this.SimpleBackgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.SimpleBackgroundPanel.Name = "SimpleBackgroundPanel";
            this.SimpleBackgroundPanel.Size = new System.Drawing.Size(1024, 768);
            this.SimpleBackgroundPanel.TabIndex = 24;
            this.SimpleBackgroundPanel.TabStop = false;
            // 
            // imgStepsProgress
            // 
            this.imgStepsProgress.DatabaseKey = "FormSimplePassportBase.StepsBackground";
            this.imgStepsProgress.IdentifierForControl = null;
            this.imgStepsProgress.ImageFilePath = null;
            this.imgStepsProgress.Location = new System.Drawing.Point(20, 80);
            this.imgStepsProgress.Name = "imgStepsProgress";
            this.imgStepsProgress.Size = new System.Drawing.Size(985, 140);
            this.imgStepsProgress.StaticContentControl = false;
            this.imgStepsProgress.TabIndex = 314;
            // 
            // imgSteps
            // 
            this.imgSteps.DatabaseKey = "FormSimplePassportBase.Step1ProgressBar";
            this.imgSteps.IdentifierForControl = null;
            this.imgSteps.ImageFilePath = null;
            this.imgSteps.Location = new System.Drawing.Point(290, 150);
            this.imgSteps.Name = "imgSteps";
            this.imgSteps.Size = new System.Drawing.Size(440, 40);
            this.imgSteps.StaticContentControl = false;
            this.imgSteps.TabIndex = 315;
            // 
            // lblStep2
            // 
            this.lblStep2.DatabaseKey = "FormPassportSimpleBase.Step2";
            this.lblStep2.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep2.IdentifierForControl = null;
            this.lblStep2.Location = new System.Drawing.Point(422, 110);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(180, 20);
            this.lblStep2.StaticContentControl = true;
            this.lblStep2.TabIndex = 316;
            this.lblStep2.Text = "label";
            this.lblStep2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep2.TextAlignLocked = false;
            this.lblStep2.TextColorKey = "Text.SimpleLabels";
            this.lblStep2.TextDatabaseKey = "FormPassportSimpleBase.Step2";
            this.lblStep2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep2.TextMargin = 0;
            this.lblStep2.TextOpacity = byte.MaxValue;
            this.lblStep2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep2.TextUseParentText = true;
            this.lblStep2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStep1
            // 
            this.lblStep1.DatabaseKey = "FormPassportSimpleBase.Step1";
            this.lblStep1.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep1.IdentifierForControl = null;
            this.lblStep1.Location = new System.Drawing.Point(220, 110);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(180, 20);
            this.lblStep1.StaticContentControl = true;
            this.lblStep1.TabIndex = 317;
            this.lblStep1.Text = "label";
            this.lblStep1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep1.TextAlignLocked = false;
            this.lblStep1.TextColorKey = "Text.SimpleLabels";
            this.lblStep1.TextDatabaseKey = "FormPassportSimpleBase.Step1";
            this.lblStep1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep1.TextMargin = 0;
            this.lblStep1.TextOpacity = byte.MaxValue;
            this.lblStep1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep1.TextUseParentText = true;
            this.lblStep1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStep3
            // 
            this.lblStep3.DatabaseKey = "FormPassportSimpleBase.Step3";
            this.lblStep3.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep3.IdentifierForControl = null;
            this.lblStep3.Location = new System.Drawing.Point(624, 110);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(180, 20);
            this.lblStep3.StaticContentControl = true;
            this.lblStep3.TabIndex = 318;
            this.lblStep3.Text = "label";
            this.lblStep3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep3.TextAlignLocked = false;
            this.lblStep3.TextColorKey = "Text.SimpleLabels";
            this.lblStep3.TextDatabaseKey = "FormPassportSimpleBase.Step3";
            this.lblStep3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleHeader;
            this.lblStep3.TextMargin = 0;
            this.lblStep3.TextOpacity = byte.MaxValue;
            this.lblStep3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep3.TextUseParentText = true;
            this.lblStep3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStep1Info
            // 
            this.lblStep1Info.DatabaseKey = "FormPassportSimpleBase.Step1Info";
            this.lblStep1Info.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep1Info.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep1Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep1Info.IdentifierForControl = null;
            this.lblStep1Info.Location = new System.Drawing.Point(220, 130);
            this.lblStep1Info.Name = "lblStep1Info";
            this.lblStep1Info.Size = new System.Drawing.Size(180, 20);
            this.lblStep1Info.StaticContentControl = true;
            this.lblStep1Info.TabIndex = 319;
            this.lblStep1Info.Text = "label";
            this.lblStep1Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep1Info.TextAlignLocked = false;
            this.lblStep1Info.TextColorKey = "Text.SimpleLabels";
            this.lblStep1Info.TextDatabaseKey = "FormPassportSimpleBase.Step1Info";
            this.lblStep1Info.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep1Info.TextMargin = 0;
            this.lblStep1Info.TextOpacity = byte.MaxValue;
            this.lblStep1Info.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep1Info.TextUseParentText = true;
            this.lblStep1Info.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStep2Info
            // 
            this.lblStep2Info.DatabaseKey = "FormPassportSimpleBase.Step2Info";
            this.lblStep2Info.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep2Info.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep2Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep2Info.IdentifierForControl = null;
            this.lblStep2Info.Location = new System.Drawing.Point(422, 130);
            this.lblStep2Info.Name = "lblStep2Info";
            this.lblStep2Info.Size = new System.Drawing.Size(180, 20);
            this.lblStep2Info.StaticContentControl = true;
            this.lblStep2Info.TabIndex = 320;
            this.lblStep2Info.Text = "label";
            this.lblStep2Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep2Info.TextAlignLocked = false;
            this.lblStep2Info.TextColorKey = "Text.SimpleLabels";
            this.lblStep2Info.TextDatabaseKey = "FormPassportSimpleBase.Step2Info";
            this.lblStep2Info.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep2Info.TextMargin = 0;
            this.lblStep2Info.TextOpacity = byte.MaxValue;
            this.lblStep2Info.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep2Info.TextUseParentText = true;
            this.lblStep2Info.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblStep3Info
            // 
            this.lblStep3Info.DatabaseKey = "FormPassportSimpleBase.Step3Info";
            this.lblStep3Info.Font = new System.Drawing.Font("Arial", 10F);
            this.lblStep3Info.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep3Info.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblStep3Info.IdentifierForControl = null;
            this.lblStep3Info.Location = new System.Drawing.Point(624, 130);
            this.lblStep3Info.Name = "lblStep3Info";
            this.lblStep3Info.Size = new System.Drawing.Size(180, 20);
            this.lblStep3Info.StaticContentControl = true;
            this.lblStep3Info.TabIndex = 321;
            this.lblStep3Info.Text = "label";
            this.lblStep3Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblStep3Info.TextAlignLocked = false;
            this.lblStep3Info.TextColorKey = "Text.SimpleLabels";
            this.lblStep3Info.TextDatabaseKey = "FormPassportSimpleBase.Step3Info";
            this.lblStep3Info.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.lblStep3Info.TextMargin = 0;
            this.lblStep3Info.TextOpacity = byte.MaxValue;
            this.lblStep3Info.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblStep3Info.TextUseParentText = true;
            this.lblStep3Info.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "IDPhoto.Passport";
            this.lblTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleTitle;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.lblTitle.IdentifierForControl = null;
            this.lblTitle.Location = new System.Drawing.Point(60, 22);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(272, 55);
            this.lblTitle.StaticContentControl = true;
            this.lblTitle.TabIndex = 322;
            this.lblTitle.Text = "label";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.TextAlignLocked = false;
            this.lblTitle.TextColorKey = "Text.White";
            this.lblTitle.TextDatabaseKey = "IDPhoto.Passport";
            this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleTitle;
            this.lblTitle.TextMargin = 0;
            this.lblTitle.TextOpacity = byte.MaxValue;
            this.lblTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTitle.TextUseParentText = true;
            this.lblTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "FormSimplePassportBase.btnSecondaryGrey";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(661, 677);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(130, 35);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 349;
            this.btnCancel.Text = "imageButton1";
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.SlateBlue";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = byte.MaxValue;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.DatabaseKey = "FormSimplePassportBase.btnPrimaryGrey";
            this.btnContinue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.btnContinue.Hilighted = false;
            this.btnContinue.IdentifierForControl = null;
            this.btnContinue.Location = new System.Drawing.Point(811, 677);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.SecureLogging = false;
            this.btnContinue.Size = new System.Drawing.Size(130, 35);
            this.btnContinue.StaticContentControl = true;
            this.btnContinue.TabIndex = 350;
            this.btnContinue.Text = "imageButton1";
            this.btnContinue.TextAlignLocked = false;
            this.btnContinue.TextColorKey = "Text.White";
            this.btnContinue.TextDatabaseKey = "Common.Continue";
            this.btnContinue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.btnContinue.TextMargin = 0;
            this.btnContinue.TextOpacity = byte.MaxValue;
            this.btnContinue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnContinue.TextUseParentText = false;
            this.btnContinue.Trimming = System.Drawing.StringTrimming.Word;
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // FormSimplePassportBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStep3Info);
            this.Controls.Add(this.lblStep2Info);
            this.Controls.Add(this.lblStep1Info);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.imgSteps);
            this.Controls.Add(this.imgStepsProgress);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.SimpleBackgroundPanel);
            this.MessageVisible = false;
            this.Name = "FormSimplePassportBase";
            this.Text = "FormSimplePassportBase";
            this.Controls.SetChildIndex(this.SimpleBackgroundPanel, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.Controls.SetChildIndex(this.imgStepsProgress, 0);
            this.Controls.SetChildIndex(this.imgSteps, 0);
            this.Controls.SetChildIndex(this.lblStep2, 0);
            this.Controls.SetChildIndex(this.lblStep1, 0);
            this.Controls.SetChildIndex(this.lblStep3, 0);
            this.Controls.SetChildIndex(this.lblStep1Info, 0);
            this.Controls.SetChildIndex(this.lblStep2Info, 0);
            this.Controls.SetChildIndex(this.lblStep3Info, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnContinue, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TextPictureBox SimpleBackgroundPanel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgStepsProgress;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageBox imgSteps;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTitle;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton btnContinue;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep2;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep1;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep3;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep1Info;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep2Info;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblStep3Info;
    }
}
