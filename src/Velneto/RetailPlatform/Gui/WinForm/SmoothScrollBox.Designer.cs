using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    public partial class SmoothScrollBox
    {
        private BorderPanel bpBackground;
        private ImageButton btnScrollUp;
        private ImageButton btnScrollDown;
        private KioskTrackBarEx btnScrollBar;
        private SmoothScrollBoxWindow _smoothScrollBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_slidingbitmap != null)
                {
                    _slidingbitmap.Dispose();
                    _slidingbitmap = null;
                }
                if (_smoothScrollBox != null)
                {
                    _smoothScrollBox.Dispose();
                    _smoothScrollBox = null;
                }
                if (bpBackground != null)
                {
                    bpBackground.Dispose();
                    bpBackground = null;
                }
                if (btnScrollUp != null)
                {
                    btnScrollUp.Dispose();
                    btnScrollUp = null;
                }
                if (btnScrollDown != null)
                {
                    btnScrollDown.Dispose();
                    btnScrollDown = null;
                }
                if (btnScrollBar != null)
                {
                    btnScrollBar.Dispose();
                    btnScrollBar = null;
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.bpBackground = new BorderPanel();
            this.btnScrollUp = new ImageButton();
            this.btnScrollDown = new ImageButton();
            this.btnScrollBar = new KioskTrackBarEx();
            this._smoothScrollBox = new SmoothScrollBoxWindow();
            this.SuspendLayout();
            // bpBackground
            this.bpBackground.DatabaseKey = "";
            this.bpBackground.Location = new System.Drawing.Point(0, 0);
            this.bpBackground.Name = "bpBackground";
            this.bpBackground.Size = new System.Drawing.Size(659, 528);
            this.bpBackground.TabIndex = 1;
            // btnScrollUp
            this.btnScrollUp.DatabaseKey = "Common.ScrollArrowUp";
            this.btnScrollUp.FontCategory = TextCategory.ButtonText;
            this.btnScrollUp.Hilighted = false;
            this.btnScrollUp.IdentifierForControl = null;
            this.btnScrollUp.Location = new System.Drawing.Point(566, 3);
            this.btnScrollUp.Name = "btnScrollUp";
            this.btnScrollUp.Size = new System.Drawing.Size(36, 44);
            this.btnScrollUp.StaticContentControl = true;
            this.btnScrollUp.TabIndex = 2;
            this.btnScrollUp.Text = "imageButton1";
            this.btnScrollUp.TextAlignLocked = false;
            this.btnScrollUp.TextColorKey = null;
            this.btnScrollUp.TextDatabaseKey = null;
            this.btnScrollUp.TextFontCategory = TextCategory.ButtonText;
            this.btnScrollUp.TextMargin = 0;
            this.btnScrollUp.TextOpacity = 255;
            this.btnScrollUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.TextUseParentText = false;
            this.btnScrollUp.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollUp.UseVisualStyleBackColor = true;
            this.btnScrollUp.Click += new System.EventHandler(this.btnScrollUp_Click);
            // btnScrollDown
            this.btnScrollDown.DatabaseKey = "Common.ScrollArrowDown";
            this.btnScrollDown.FontCategory = TextCategory.ButtonText;
            this.btnScrollDown.Hilighted = false;
            this.btnScrollDown.IdentifierForControl = null;
            this.btnScrollDown.Location = new System.Drawing.Point(566, 472);
            this.btnScrollDown.Name = "btnScrollDown";
            this.btnScrollDown.Size = new System.Drawing.Size(36, 51);
            this.btnScrollDown.StaticContentControl = true;
            this.btnScrollDown.TabIndex = 3;
            this.btnScrollDown.Text = "imageButton1";
            this.btnScrollDown.TextAlignLocked = false;
            this.btnScrollDown.TextColorKey = null;
            this.btnScrollDown.TextDatabaseKey = null;
            this.btnScrollDown.TextFontCategory = TextCategory.ButtonText;
            this.btnScrollDown.TextMargin = 0;
            this.btnScrollDown.TextOpacity = 255;
            this.btnScrollDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.TextUseParentText = false;
            this.btnScrollDown.Trimming = System.Drawing.StringTrimming.Word;
            this.btnScrollDown.UseVisualStyleBackColor = true;
            this.btnScrollDown.Click += new System.EventHandler(this.btnScrollDown_Click);
            // btnScrollBar
            this.btnScrollBar.BackColor = System.Drawing.Color.White;
            this.btnScrollBar.BarKey = "FormLargeImageSet.Scrollbar";
            this.btnScrollBar.DrawBarToLength = true;
            this.btnScrollBar.FireMouseEvents = true;
            this.btnScrollBar.HideKnob = false;
            this.btnScrollBar.KnobKey = "CommonForm.btnScrollTracker";
            this.btnScrollBar.LocalizedCoordsLanguage = "";
            this.btnScrollBar.Location = new System.Drawing.Point(419, 51);
            this.btnScrollBar.Maximum = 100;
            this.btnScrollBar.Minimum = 0;
            this.btnScrollBar.Name = "btnScrollBar";
            this.btnScrollBar.OverlapsPeers = true;
            this.btnScrollBar.PositionTextBackgroundVisible = true;
            this.btnScrollBar.PositionTextBorderVisible = true;
            this.btnScrollBar.Size = new System.Drawing.Size(31, 313);
            this.btnScrollBar.TabIndex = 410;
            this.btnScrollBar.Value = 0;
            this.btnScrollBar.ValueModified += new System.EventHandler(this.btnScrollBar_ValueModified);
            this.btnScrollBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnScrollBar_ValueModified);
            // ssbWindow
            this._smoothScrollBox.AllowDeselection = true;
            this._smoothScrollBox.AllowSlideScrolling = false;
            this._smoothScrollBox.HorizontalBuffer = 10;
            this._smoothScrollBox.Location = new System.Drawing.Point(1, 1);
            this._smoothScrollBox.Name = "ssbWindow";
            this._smoothScrollBox.PauseUpdating = false;
            this._smoothScrollBox.ScrollingAmount = 1;
            this._smoothScrollBox.ScrollingDirection = ScrollDirection.Vertical;
            this._smoothScrollBox.ScrollingSpeed = 0;
            this._smoothScrollBox.ScrollingSteps = 5;
            this._smoothScrollBox.SelectedRow = -1;
            this._smoothScrollBox.SetSelectionBoxImg = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._smoothScrollBox.ShowSelectedRow = false;
            this._smoothScrollBox.Size = new System.Drawing.Size(653, 522);
            this._smoothScrollBox.TabIndex = 0;
            this._smoothScrollBox.UseSnapToGrid = true;
            this._smoothScrollBox.UseVerticalDivider = false;
            this._smoothScrollBox.VerticalBuffer = 10;
            this._smoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            this._smoothScrollBox.ScrollEvent += new ScrollEventHandler(this._smoothScrollBox_ScrollEvent);
            this._smoothScrollBox.ClickEvent += new ClickEventHandler(this._smoothScrollBox_ClickEvent);
            // SmoothScrollBox
            this.Controls.Add(this.btnScrollDown);
            this.Controls.Add(this.btnScrollUp);
            this.Controls.Add(this.btnScrollBar);
            this.Controls.Add(this._smoothScrollBox);
            this.Controls.Add(this.bpBackground);
            this.Name = "SmoothScrollBox";
            this.Size = new System.Drawing.Size(659, 528);
            this.ResumeLayout(false);
        }
    }
}
