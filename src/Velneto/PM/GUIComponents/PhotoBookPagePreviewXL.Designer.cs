namespace Velneto.PM.GUIComponents
{
    partial class PhotoBookPagePreviewXL
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Controls
        private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel transparentPanelLeft;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel transparentPanelRight;
        private CompositionCellXL compositionCellLeft;
        private CompositionCellXL compositionCellRight;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.transparentPanelRight = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.transparentPanelLeft = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
            this.compositionCellRight = new Velneto.PM.GUIComponents.CompositionCellXL();
            this.compositionCellLeft = new Velneto.PM.GUIComponents.CompositionCellXL();
            this.SuspendLayout();
            // 
            // transparentPanelRight
            // 
            this.transparentPanelRight.AllowDrop = true;
            this.transparentPanelRight.BorderColor = System.Drawing.Color.Yellow;
            this.transparentPanelRight.BorderRoundedPercent = 0D;
            this.transparentPanelRight.BorderVisible = false;
            this.transparentPanelRight.BorderWidth = 3F;
            this.transparentPanelRight.IdentifierForControl = null;
            this.transparentPanelRight.LocalizedCoordsLanguage = "";
            this.transparentPanelRight.Location = new System.Drawing.Point(214, 0);
            this.transparentPanelRight.Name = "transparentPanelRight";
            this.transparentPanelRight.Size = new System.Drawing.Size(214, 228);
            this.transparentPanelRight.StaticContentControl = true;
            this.transparentPanelRight.TabIndex = 3;
            this.transparentPanelRight.Click += new System.EventHandler(this.transparentPanelRight_Click);
            this.transparentPanelRight.MouseMove += new System.Windows.Forms.MouseEventHandler(this.transparentPanelRight_MouseMove);
            // 
            // transparentPanelLeft
            // 
            this.transparentPanelLeft.AllowDrop = true;
            this.transparentPanelLeft.BorderColor = System.Drawing.Color.Yellow;
            this.transparentPanelLeft.BorderRoundedPercent = 0D;
            this.transparentPanelLeft.BorderVisible = false;
            this.transparentPanelLeft.BorderWidth = 3F;
            this.transparentPanelLeft.IdentifierForControl = null;
            this.transparentPanelLeft.LocalizedCoordsLanguage = "";
            this.transparentPanelLeft.Location = new System.Drawing.Point(0, 0);
            this.transparentPanelLeft.Name = "transparentPanelLeft";
            this.transparentPanelLeft.Size = new System.Drawing.Size(214, 228);
            this.transparentPanelLeft.StaticContentControl = true;
            this.transparentPanelLeft.TabIndex = 3;
            this.transparentPanelLeft.Click += new System.EventHandler(this.transparentPanelLeft_Click);
            this.transparentPanelLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.transparentPanelLeft_MouseMove);
            // 
            // compositionCellRight
            // 
            this.compositionCellRight.CellLabelText = "label";
            this.compositionCellRight.CompositionVisible = false;
            this.compositionCellRight.Location = new System.Drawing.Point(214, 0);
            this.compositionCellRight.Name = "compositionCellRight";
            this.compositionCellRight.Selected = false;
            this.compositionCellRight.SelectedBackgroundImageTag = null;
            this.compositionCellRight.Size = new System.Drawing.Size(214, 228);
            this.compositionCellRight.TabIndex = 5;
            this.compositionCellRight.Click += new System.EventHandler(this.transparentPanelRight_Click);
            // 
            // compositionCellLeft
            // 
            this.compositionCellLeft.CellLabelText = "label";
            this.compositionCellLeft.CompositionVisible = false;
            this.compositionCellLeft.Location = new System.Drawing.Point(0, 0);
            this.compositionCellLeft.Name = "compositionCellLeft";
            this.compositionCellLeft.Selected = false;
            this.compositionCellLeft.SelectedBackgroundImageTag = null;
            this.compositionCellLeft.Size = new System.Drawing.Size(214, 228);
            this.compositionCellLeft.TabIndex = 4;
            this.compositionCellLeft.Click += new System.EventHandler(this.transparentPanelLeft_Click);
            // 
            // PhotoBookPagePreviewXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(compositionCellRight);
            this.Controls.Add(compositionCellLeft);
            this.Controls.Add(transparentPanelLeft);
            this.Controls.Add(transparentPanelRight);
            this.Name = "PhotoBookPagePreviewXL";
            this.Size = new System.Drawing.Size(428, 228);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
