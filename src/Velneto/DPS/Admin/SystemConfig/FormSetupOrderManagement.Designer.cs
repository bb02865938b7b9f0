using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.SystemConfig
{
    public partial class FormSetupOrderManagement
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SmoothScrollBox ssColumns;
        private TransparentLabel lblColumns;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.ssColumns = new SmoothScrollBox();
            this.lblColumns = new TransparentLabel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSetupOrderManagement.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormSetupOrderManagement.lblTitle";
            // 
            // ssColumns
            // 
            this.ssColumns.AllowDeselection = true;
            this.ssColumns.AllowScrollWrap = false;
            this.ssColumns.AllowSlideScrolling = false;
            this.ssColumns.BackgroundImageKey = "FormOrderEntry.orderSummaryScrollbox";
            this.ssColumns.BorderAroundScrollList = 1;
            this.ssColumns.BorderBetweenControls = 10;
            this.ssColumns.BorderBetweenRows = 10;
            this.ssColumns.BorderSize = 1;
            this.ssColumns.CausesValidation = false;
            this.ssColumns.DownButtonImageKey = "CommonForm.btnScrollDown";
            this.ssColumns.EnhanceSlideScrollingControl = 0;
            this.ssColumns.HideScrollBar = false;
            this.ssColumns.HorizontalBuffer = 10;
            this.ssColumns.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this.ssColumns.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.ssColumns.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.ssColumns.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.ssColumns.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.ssColumns.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.ssColumns.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.ssColumns.LeftMargin = 0;
            this.ssColumns.Location = new System.Drawing.Point(24, 104);
            this.ssColumns.Name = "ssColumns";
            this.ssColumns.NumberOfSelectedRow = -1;
            this.ssColumns.PauseLayoutRedrawing = false;
            this.ssColumns.PauseUpdating = false;
            this.ssColumns.ScrollBarAppearance = ScrollBarType.Standard;
            this.ssColumns.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this.ssColumns.ScrollingAmount = 1;
            this.ssColumns.ScrollingAppearance = ScrollBarType.Standard;
            this.ssColumns.ScrollingDirection = ScrollDirection.Vertical;
            this.ssColumns.ScrollingSpeed = 10;
            this.ssColumns.ScrollingSteps = 10;
            this.ssColumns.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this.ssColumns.SelectedRow = -1;
            this.ssColumns.SelectionAlwaysVisible = false;
            this.ssColumns.ShowSelectedRow = false;
            this.ssColumns.Size = new System.Drawing.Size(407, 540);
            this.ssColumns.TabIndex = 294;
            this.ssColumns.TopMargin = 0;
            this.ssColumns.TopRowAlwaysSelected = false;
            this.ssColumns.UpButtonImageKey = "CommonForm.btnScrollUp";
            this.ssColumns.UseDeselection = true;
            this.ssColumns.UseDividers = true;
            this.ssColumns.UseScrollWrap = false;
            this.ssColumns.UseSelectedRow = false;
            this.ssColumns.UseSelectionAlwaysVisible = false;
            this.ssColumns.UseSlideScrolling = false;
            this.ssColumns.UseTopRowAlwaysSelected = false;
            this.ssColumns.UseVerticalDivider = true;
            this.ssColumns.VerticalBuffer = 10;
            this.ssColumns.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // lblColumns
            // 
            this.lblColumns.DatabaseKey = "FormSetupOrderManagement.lblColumns";
            this.lblColumns.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblColumns.FontCategory = TextCategory.Title;
            this.lblColumns.ForeColor = System.Drawing.Color.White;
            this.lblColumns.IdentifierForControl = null;
            this.lblColumns.Location = new System.Drawing.Point(28, 67);
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new System.Drawing.Size(403, 31);
            this.lblColumns.StaticContentControl = true;
            this.lblColumns.TabIndex = 295;
            this.lblColumns.Text = "label";
            this.lblColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColumns.TextAlignLocked = false;
            this.lblColumns.TextColorKey = null;
            this.lblColumns.TextDatabaseKey = "FormSetupOrderManagement.lblColumns";
            this.lblColumns.TextFontCategory = TextCategory.Title;
            this.lblColumns.TextMargin = 0;
            this.lblColumns.TextOpacity = 255;
            this.lblColumns.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblColumns.TextUseParentText = true;
            this.lblColumns.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormSetupOrderManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblColumns);
            this.Controls.Add(this.ssColumns);
            this.Name = "FormSetupOrderManagement";
            this.Text = "FormSetupOrderManagement";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.ssColumns, 0);
            this.Controls.SetChildIndex(this.lblColumns, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
