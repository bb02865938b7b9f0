namespace Velneto.PM.Views.ImageEdit
{
    partial class FormEditCanvasZoomCropWrapChoiceXL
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
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.rotateButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.cropEditorPanel = new System.Windows.Forms.Panel();
            this.shadingHintLabel = new System.Windows.Forms.Label();
            this.elementHostChoices = new System.Windows.Forms.Integration.ElementHost();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.cropEditorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClickEnabled = true;
            this.moveUp.AutoClicksPerSecond = 15F;
            this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new System.Drawing.Point(1675, 290);
            this.moveUp.Name = "moveUp";
            this.moveUp.SecureLogging = false;
            this.moveUp.Size = new System.Drawing.Size(71, 46);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 56;
            this.moveUp.Text = null;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = 255;
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClickEnabled = true;
            this.moveDown.AutoClicksPerSecond = 15F;
            this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new System.Drawing.Point(1675, 479);
            this.moveDown.Name = "moveDown";
            this.moveDown.SecureLogging = false;
            this.moveDown.Size = new System.Drawing.Size(71, 46);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 57;
            this.moveDown.Text = null;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = 255;
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClickEnabled = true;
            this.moveLeft.AutoClicksPerSecond = 15F;
            this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new System.Drawing.Point(1596, 370);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.SecureLogging = false;
            this.moveLeft.Size = new System.Drawing.Size(46, 71);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 58;
            this.moveLeft.Text = null;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = 255;
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClickEnabled = true;
            this.moveRight.AutoClicksPerSecond = 15F;
            this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new System.Drawing.Point(1780, 370);
            this.moveRight.Name = "moveRight";
            this.moveRight.SecureLogging = false;
            this.moveRight.Size = new System.Drawing.Size(46, 71);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 59;
            this.moveRight.Text = null;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabels;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = 255;
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
            // 
            // zoomIn
            // 
            this.zoomIn.ButtonSize = new System.Drawing.Size(111, 92);
            this.zoomIn.Checked = false;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.zoomIn.Hilighted = false;
            this.zoomIn.IdentifierForControl = null;
            this.zoomIn.Location = new System.Drawing.Point(1506, 584);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.SecureLogging = false;
            this.zoomIn.Size = new System.Drawing.Size(191, 173);
            this.zoomIn.StaticContentControl = true;
            this.zoomIn.TabIndex = 81;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = "Dialog.ButtonText";
            this.zoomIn.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.zoomIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = 255;
            this.zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.TextUseParentText = false;
            this.zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.UseVisualStyleBackColor = true;
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            // 
            // zoomOut
            // 
            this.zoomOut.ButtonSize = new System.Drawing.Size(111, 92);
            this.zoomOut.Checked = false;
            this.zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.zoomOut.Hilighted = false;
            this.zoomOut.IdentifierForControl = null;
            this.zoomOut.Location = new System.Drawing.Point(1721, 584);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.SecureLogging = false;
            this.zoomOut.Size = new System.Drawing.Size(191, 173);
            this.zoomOut.StaticContentControl = true;
            this.zoomOut.TabIndex = 82;
            this.zoomOut.Text = "zoomOut";
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = "Dialog.ButtonText";
            this.zoomOut.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.zoomOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = 255;
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.UseVisualStyleBackColor = true;
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            // 
            // rotateButton
            // 
            this.rotateButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateButton.Checked = false;
            this.rotateButton.DatabaseKey = "FormEditZoomCrop.RotateCropBox";
            this.rotateButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.rotateButton.Hilighted = false;
            this.rotateButton.IdentifierForControl = null;
            this.rotateButton.Location = new System.Drawing.Point(1721, 761);
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.SecureLogging = false;
            this.rotateButton.Size = new System.Drawing.Size(191, 173);
            this.rotateButton.StaticContentControl = true;
            this.rotateButton.TabIndex = 84;
            this.rotateButton.Text = "rotateButton";
            this.rotateButton.TextAlignLocked = false;
            this.rotateButton.TextColorKey = "Dialog.ButtonText";
            this.rotateButton.TextDatabaseKey = "FormComboLayout.Rotate";
            this.rotateButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormComboButtonAndLabelsSmall;
            this.rotateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateButton.TextMargin = 0;
            this.rotateButton.TextOpacity = 255;
            this.rotateButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.TextUseParentText = false;
            this.rotateButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.UseVisualStyleBackColor = true;
            this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine1.Location = new System.Drawing.Point(1488, 577);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 85;
            this.panelLine1.TabStop = false;
            // 
            // elementHost
            // 
            this.elementHost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.elementHost.Location = new System.Drawing.Point(43, 28);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(890, 890);
            this.elementHost.TabIndex = 86;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = null;
            // 
            // cropEditorPanel
            // 
            this.cropEditorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cropEditorPanel.Controls.Add(this.shadingHintLabel);
            this.cropEditorPanel.Controls.Add(this.elementHost);
            this.cropEditorPanel.Location = new System.Drawing.Point(455, 89);
            this.cropEditorPanel.Name = "cropEditorPanel";
            this.cropEditorPanel.Size = new System.Drawing.Size(981, 991);
            this.cropEditorPanel.TabIndex = 87;
            // 
            // shadingHintLabel
            // 
            this.shadingHintLabel.Location = new System.Drawing.Point(43, 932);
            this.shadingHintLabel.Name = "shadingHintLabel";
            this.shadingHintLabel.Size = new System.Drawing.Size(890, 50);
            this.shadingHintLabel.TabIndex = 87;
            this.shadingHintLabel.Text = "label1";
            this.shadingHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // elementHostChoices
            // 
            this.elementHostChoices.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(20)))), ((int)(((byte)(20)))));
            this.elementHostChoices.BackColorTransparent = true;
            this.elementHostChoices.Location = new System.Drawing.Point(0, 89);
            this.elementHostChoices.Name = "elementHostChoices";
            this.elementHostChoices.Size = new System.Drawing.Size(455, 991);
            this.elementHostChoices.TabIndex = 88;
            this.elementHostChoices.Child = null;
            // 
            // FormEditCanvasZoomCropWrapChoiceXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.elementHostChoices);
            this.Controls.Add(this.cropEditorPanel);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.rotateButton);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveUp);
            this.Name = "FormEditCanvasZoomCropWrapChoiceXL";
            this.Text = "FormEditCanvasZoomCropXL";
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.Controls.SetChildIndex(this.rotateButton, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            this.Controls.SetChildIndex(this.cropEditorPanel, 0);
            this.Controls.SetChildIndex(this.elementHostChoices, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.cropEditorPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveDown;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel zoomIn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel zoomOut;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel rotateButton;
        private System.Windows.Forms.PictureBox panelLine1;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private System.Windows.Forms.Panel cropEditorPanel;
        private System.Windows.Forms.Label shadingHintLabel;
        private System.Windows.Forms.Integration.ElementHost elementHostChoices;

    }
}
