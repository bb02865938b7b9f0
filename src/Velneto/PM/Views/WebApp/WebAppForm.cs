/*
 * A web login form that adds a cancel button to the right-hand column, hides the inherited zoom
 * controls and reports the previous control as never visible. Clicking cancel asks the base form
 * to start over. The on-screen keyboard is hidden while that request runs, and it comes back only
 * if the start over is not handled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CommonForms;
using Velneto.PM.WebBrowser;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.WebApp
{
    public class WebAppForm : WebLoginForm
    {

        public WebAppForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebAppForm"/> class.
        /// </summary>
        public WebAppForm(ViewSettings settings) : base(settings)
        {
            InitializeComponent();
        }

		/// <summary>
		/// Always false, whatever the model state.
		/// </summary>
		public override bool PreviousVisible
        {
			get	{return false;}
		}

        protected override string LoggingSource
        {
            get { return "WebAppForm"; }
        }

        /// <summary>
        /// If the keyboard was shown and HandleStartOver returns false, it is shown again, so the
        /// screen looks as before. If it returns true, the keyboard stays off. If the keyboard was
        /// hidden at the start, it is left hidden either way.
        /// </summary>
        protected virtual void _cancel_Click(object sender, EventArgs e)
        {
            var keyboardVisible = _model.ShowKeyboard;
            if (keyboardVisible)
            {
                _model.ShowKeyboard = false;
                HideKeyboard();
            }
            var startOverHandled = HandleStartOver();
            if (keyboardVisible && startOverHandled == false)
            {
                _model.ShowKeyboard = true;
                ShowKeyboard();
            }
        }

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
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        protected ImageButtonWithLabel _cancel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._cancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).BeginInit();
            this.SuspendLayout();
            // 
            // _keyboardToggle
            // 
            this._keyboardToggle.Location = new System.Drawing.Point(930, 237);
            // 
            // _keyboardToggleLabel
            // 
            this._keyboardToggleLabel.Location = new System.Drawing.Point(930, 315);
            // 
            // _zoomIn
            // 
            this._zoomIn.Visible = false;
            // 
            // _zoomOut
            // 
            this._zoomOut.Visible = false;
            // 
            // _zoomLabel
            // 
            this._zoomLabel.Visible = false;
            // 
            // _keyboard
            // 
            this._keyboard.IsReturnVisible = true;
            // 
            // _browser
            // 
            this._browser.Size = new System.Drawing.Size(917, 672);
            // 
            // _cancel
            // 
            this._cancel.ButtonSize = new System.Drawing.Size(77, 77);
            this._cancel.Checked = false;
            this._cancel.DatabaseKey = "Common.SmallCancelYellow";
            this._cancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OKText;
            this._cancel.Hilighted = false;
            this._cancel.IdentifierForControl = null;
            this._cancel.Location = new System.Drawing.Point(930, 74);
            this._cancel.Name = "_cancel";
            this._cancel.SecureLogging = false;
            this._cancel.Size = new System.Drawing.Size(79, 100);
            this._cancel.StaticContentControl = true;
            this._cancel.TabIndex = 17;
            this._cancel.Text = null;
            this._cancel.TextAlignLocked = false;
            this._cancel.TextColorKey = "Form.BigButtonLabel";
            this._cancel.TextDatabaseKey = "Common.Cancel";
            this._cancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OKText;
            this._cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._cancel.TextMargin = 0;
            this._cancel.TextOpacity = 255;
            this._cancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._cancel.TextUseParentText = false;
            this._cancel.Trimming = System.Drawing.StringTrimming.Word;
            this._cancel.Click += new System.EventHandler(this._cancel_Click);
            // 
            // WebAppForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._cancel);
            this.Name = "WebAppForm";
            this.Text = "WebAppForm";
            this.Controls.SetChildIndex(this._keyboardToggle, 0);
            this.Controls.SetChildIndex(this._keyboardToggleLabel, 0);
            this.Controls.SetChildIndex(this._zoomLabel, 0);
            this.Controls.SetChildIndex(this._zoomIn, 0);
            this.Controls.SetChildIndex(this._zoomOut, 0);
            this.Controls.SetChildIndex(this._browser, 0);
            this.Controls.SetChildIndex(this._keyboard, 0);
            this.Controls.SetChildIndex(this._cancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this._keyboardToggle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._zoomOut)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
