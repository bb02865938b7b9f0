using Velneto.PM.Views.Keyboards;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Instructions {
	partial class FormWebBrowser {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
			{
            if (null != _keyboardTimer)
            {
               _keyboardTimer.Stop();
               _keyboardTimer.Tick -= new System.EventHandler(_keyboardTimer_Tick);
               _keyboardTimer = null;
            }
            RemoveBrowser();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
         this._keyboard = new KeyboardEmulator();
         this._cancel = new ImageButtonWithLabel();
         this._keyboardToggle = new MockImageButtonEx();
         this._keyboardToggleLabel = new TransparentLabel();
         this._scrollTop = new MockImageButtonEx();
         this._scrollBottom = new MockImageButtonEx();
         this._zoomIn = new MockImageButtonEx();
         this._zoomOut = new MockImageButtonEx();
         this._zoomLabel = new TransparentLabel();
         ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._scrollTop)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._scrollBottom)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
         this.SuspendLayout();
         // 
         // _keyboard
         // 
         this._keyboard.BackgroundDatabaseKey = "FormEditAddText.KeyboardBack";
         this._keyboard.IsReturnVisible = true;
         this._keyboard.Location = new System.Drawing.Point(0, 768);
         this._keyboard.Name = "_keyboard";
         this._keyboard.SecureLogging = false;
         this._keyboard.Size = new System.Drawing.Size(1024, 355);
         this._keyboard.TabIndex = 9;
         this._keyboard.TabSpaceOverride = false;
         this._keyboard.TabStop = false;
         // 
         // _cancel
         // 
         this._cancel.ButtonGfxMode = Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel.GraphicsStretchMethod.None;
         this._cancel.ButtonSize = new System.Drawing.Size(79, 79);
         this._cancel.Checked = false;
         this._cancel.DatabaseKey = "Common.SmallCancelYellow";
         this._cancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._cancel.Hilighted = false;
         this._cancel.IdentifierForControl = null;
         this._cancel.Location = new System.Drawing.Point(926, 74);
         this._cancel.Name = "_cancel";
         this._cancel.SecureLogging = false;
         this._cancel.Size = new System.Drawing.Size(79, 100);
         this._cancel.StaticContentControl = true;
         this._cancel.TabIndex = 10;
         this._cancel.Text = null;
         this._cancel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this._cancel.TextAlignLocked = false;
         this._cancel.TextColorKey = "Form.BigButtonLabel";
         this._cancel.TextDatabaseKey = "Common.Cancel";
         this._cancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
         this._cancel.TextMargin = 0;
         this._cancel.TextOpacity = 255;
         this._cancel.TextTrimming = System.Drawing.StringTrimming.Word;
         this._cancel.TextUseParentText = false;
         this._cancel.Trimming = System.Drawing.StringTrimming.Word;
         this._cancel.Click += new System.EventHandler(this._cancel_Click);
         // 
         // _keyboardToggle
         // 
         this._keyboardToggle.DatabaseKey = "Edit.ChangeText";
         this._keyboardToggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._keyboardToggle.Hilighted = false;
         this._keyboardToggle.IdentifierForControl = null;
         this._keyboardToggle.Location = new System.Drawing.Point(817, 74);
         this._keyboardToggle.Name = "_keyboardToggle";
         this._keyboardToggle.SecureLogging = false;
         this._keyboardToggle.Size = new System.Drawing.Size(79, 79);
         this._keyboardToggle.StaticContentControl = true;
         this._keyboardToggle.TabIndex = 11;
         this._keyboardToggle.TabStop = false;
         this._keyboardToggle.Text = null;
         this._keyboardToggle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this._keyboardToggle.TextAlignLocked = false;
         this._keyboardToggle.TextColorKey = "Form.BigButtonLabel";
         this._keyboardToggle.TextDatabaseKey = null;
         this._keyboardToggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._keyboardToggle.TextMargin = 0;
         this._keyboardToggle.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
         this._keyboardToggle.TextOpacity = 255;
         this._keyboardToggle.TextTrimming = System.Drawing.StringTrimming.Word;
         this._keyboardToggle.TextUseParentText = false;
         this._keyboardToggle.Trimming = System.Drawing.StringTrimming.Word;
         this._keyboardToggle.Click += new System.EventHandler(this._keyboardToggle_Click);
         // 
         // _keyboardToggleLabel
         // 
         this._keyboardToggleLabel.DatabaseKey = "WebApp.Host.ShowKeyboard";
         this._keyboardToggleLabel.Font = new System.Drawing.Font("Arial", 10F);
         this._keyboardToggleLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._keyboardToggleLabel.ForeColor = System.Drawing.Color.White;
         this._keyboardToggleLabel.IdentifierForControl = null;
         this._keyboardToggleLabel.Location = new System.Drawing.Point(817, 152);
         this._keyboardToggleLabel.Name = "_keyboardToggleLabel";
         this._keyboardToggleLabel.Size = new System.Drawing.Size(79, 70);
         this._keyboardToggleLabel.StaticContentControl = true;
         this._keyboardToggleLabel.TabIndex = 15;
         this._keyboardToggleLabel.Text = "label";
         this._keyboardToggleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this._keyboardToggleLabel.TextAlignLocked = false;
         this._keyboardToggleLabel.TextColorKey = null;
         this._keyboardToggleLabel.TextDatabaseKey = "WebApp.Host.ShowKeyboard";
         this._keyboardToggleLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._keyboardToggleLabel.TextMargin = 0;
         this._keyboardToggleLabel.TextOpacity = 255;
         this._keyboardToggleLabel.TextTrimming = System.Drawing.StringTrimming.Word;
         this._keyboardToggleLabel.TextUseParentText = true;
         this._keyboardToggleLabel.Trimming = System.Drawing.StringTrimming.Word;
         // 
         // _scrollTop
         // 
         this._scrollTop.DatabaseKey = "Common.MediumArrowUp";
         this._scrollTop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._scrollTop.Hilighted = false;
         this._scrollTop.IdentifierForControl = null;
         this._scrollTop.Location = new System.Drawing.Point(876, 310);
         this._scrollTop.Name = "_scrollTop";
         this._scrollTop.SecureLogging = false;
         this._scrollTop.Size = new System.Drawing.Size(72, 47);
         this._scrollTop.StaticContentControl = true;
         this._scrollTop.TabIndex = 14;
         this._scrollTop.TabStop = false;
         this._scrollTop.Text = null;
         this._scrollTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this._scrollTop.TextAlignLocked = false;
         this._scrollTop.TextColorKey = null;
         this._scrollTop.TextDatabaseKey = null;
         this._scrollTop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._scrollTop.TextMargin = 0;
         this._scrollTop.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
         this._scrollTop.TextOpacity = 255;
         this._scrollTop.TextTrimming = System.Drawing.StringTrimming.Word;
         this._scrollTop.TextUseParentText = false;
         this._scrollTop.Trimming = System.Drawing.StringTrimming.Word;
         this._scrollTop.Visible = true;
         this._scrollTop.Click += new System.EventHandler(this._scrollTop_Click);
         // 
         // _scrollBottom
         // 
         this._scrollBottom.DatabaseKey = "Common.MediumArrowDown";
         this._scrollBottom.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._scrollBottom.Hilighted = false;
         this._scrollBottom.IdentifierForControl = null;
         this._scrollBottom.Location = new System.Drawing.Point(876, 700);
         this._scrollBottom.Name = "_scrollBottom";
         this._scrollBottom.SecureLogging = false;
         this._scrollBottom.Size = new System.Drawing.Size(72, 47);
         this._scrollBottom.StaticContentControl = true;
         this._scrollBottom.TabIndex = 13;
         this._scrollBottom.TabStop = false;
         this._scrollBottom.Text = null;
         this._scrollBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this._scrollBottom.TextAlignLocked = false;
         this._scrollBottom.TextColorKey = null;
         this._scrollBottom.TextDatabaseKey = null;
         this._scrollBottom.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._scrollBottom.TextMargin = 0;
         this._scrollBottom.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
         this._scrollBottom.TextOpacity = 255;
         this._scrollBottom.TextTrimming = System.Drawing.StringTrimming.Word;
         this._scrollBottom.TextUseParentText = false;
         this._scrollBottom.Trimming = System.Drawing.StringTrimming.Word;
         this._scrollBottom.Visible = true;
         this._scrollBottom.Click += new System.EventHandler(this._scrollBottom_Click);
         // 
         // _zoomIn
         // 
         this._zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
         this._zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._zoomIn.Hilighted = false;
         this._zoomIn.IdentifierForControl = null;
         this._zoomIn.Location = new System.Drawing.Point(832, 195);
         this._zoomIn.Name = "_zoomIn";
         this._zoomIn.SecureLogging = false;
         this._zoomIn.Size = new System.Drawing.Size(79, 79);
         this._zoomIn.StaticContentControl = true;
         this._zoomIn.TabIndex = 8;
         this._zoomIn.TabStop = false;
         this._zoomIn.Text = null;
         this._zoomIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this._zoomIn.TextAlignLocked = false;
         this._zoomIn.TextColorKey = null;
         this._zoomIn.TextDatabaseKey = null;
         this._zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._zoomIn.TextMargin = 0;
         this._zoomIn.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
         this._zoomIn.TextOpacity = 255;
         this._zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
         this._zoomIn.TextUseParentText = false;
         this._zoomIn.Trimming = System.Drawing.StringTrimming.Word;
         this._zoomIn.Click += new System.EventHandler(this._zoomIn_Click);
         // 
         // _zoomOut
         // 
         this._zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
         this._zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._zoomOut.Hilighted = false;
         this._zoomOut.IdentifierForControl = null;
         this._zoomOut.Location = new System.Drawing.Point(911, 195);
         this._zoomOut.Name = "_zoomOut";
         this._zoomOut.SecureLogging = false;
         this._zoomOut.Size = new System.Drawing.Size(79, 79);
         this._zoomOut.StaticContentControl = true;
         this._zoomOut.TabIndex = 9;
         this._zoomOut.TabStop = false;
         this._zoomOut.Text = null;
         this._zoomOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this._zoomOut.TextAlignLocked = false;
         this._zoomOut.TextColorKey = null;
         this._zoomOut.TextDatabaseKey = null;
         this._zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_BUTTON;
         this._zoomOut.TextMargin = 0;
         this._zoomOut.TextMargins = new System.Drawing.Rectangle(0, 0, 0, 0);
         this._zoomOut.TextOpacity = 255;
         this._zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
         this._zoomOut.TextUseParentText = false;
         this._zoomOut.Trimming = System.Drawing.StringTrimming.Word;
         this._zoomOut.Click += new System.EventHandler(this._zoomOut_Click);
         // 
         // _zoomLabel
         // 
         this._zoomLabel.DatabaseKey = "WebApp.Host.Zoom";
         this._zoomLabel.Font = new System.Drawing.Font("Arial", 10F);
         this._zoomLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._zoomLabel.ForeColor = System.Drawing.Color.White;
         this._zoomLabel.IdentifierForControl = null;
         this._zoomLabel.Location = new System.Drawing.Point(832, 274);
         this._zoomLabel.Name = "transparentLabel1";
         this._zoomLabel.Size = new System.Drawing.Size(158, 43);
         this._zoomLabel.StaticContentControl = true;
         this._zoomLabel.TabIndex = 16;
         this._zoomLabel.Text = "label";
         this._zoomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this._zoomLabel.TextAlignLocked = false;
         this._zoomLabel.TextColorKey = null;
         this._zoomLabel.TextDatabaseKey = "WebApp.Host.Zoom";
         this._zoomLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CK_FONT;
         this._zoomLabel.TextMargin = 0;
         this._zoomLabel.TextOpacity = 255;
         this._zoomLabel.TextTrimming = System.Drawing.StringTrimming.Word;
         this._zoomLabel.TextUseParentText = true;
         this._zoomLabel.Trimming = System.Drawing.StringTrimming.Word;
         // 
         // FormWebBrowser
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(1024, 768);
         this.Controls.Add(this._scrollTop);
         this.Controls.Add(this._zoomOut);
         this.Controls.Add(this._zoomIn);
         this.Controls.Add(this._zoomLabel);
         this.Controls.Add(this._keyboardToggleLabel);
         this.Controls.Add(this._scrollBottom);
         this.Controls.Add(this._keyboardToggle);
         this.Controls.Add(this._cancel);
         this.Controls.Add(this._keyboard);
         this.MessageTextKey = "WebApp.Instructions";
         this.Name = "FormWebBrowser";
         this.Text = "WebApp";
         this.Controls.SetChildIndex(this._keyboard, 0);
         this.Controls.SetChildIndex(this._cancel, 0);
         this.Controls.SetChildIndex(this._keyboardToggle, 0);
         this.Controls.SetChildIndex(this._scrollBottom, 0);
         this.Controls.SetChildIndex(this._keyboardToggleLabel, 0);
         this.Controls.SetChildIndex(this._zoomLabel, 0);
         this.Controls.SetChildIndex(this._zoomIn, 0);
         this.Controls.SetChildIndex(this._zoomOut, 0);
         this.Controls.SetChildIndex(this._scrollTop, 0);
         ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._scrollTop)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._scrollBottom)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
         this.ResumeLayout(false);

		}

		#endregion

	}
}
