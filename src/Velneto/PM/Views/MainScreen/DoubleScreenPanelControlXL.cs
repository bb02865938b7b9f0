/*
 * Shows one product tile in a 604 by 900 panel: a heading label, a product graphic, a title, a
 * description and a hidden button. ShowPanel fills the children from keys and text and makes the
 * panel visible, while HidePanel only hides it. A click on any child is re-raised as the panel's
 * own Click. The panel paints itself from a background bitmap cached in _image, which the first
 * paint builds with GuiUtils.GetBackground. RefreshBackground drops that cache, so the next paint
 * rebuilds it and raises ImageChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.MainScreen;

namespace Velneto.PM.Views.MainScreen
{
	internal class DoubleScreenPanelControlXL : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenPanelControlXL
	{
		private System.ComponentModel.Container components = null;
		private TransparentLabel ApplicationLabel;
        private ImageBox ProductGraphic;
        private ImageButton ApplicationButton;
        private TransparentLabel button1Title;
        private TransparentLabel Button1Description1;

        #region Constructor(s)
        public DoubleScreenPanelControlXL()
		{
			InitializeComponent();
            // The button is built and wired to Control_Click like the other children, but it stays
            // hidden; nothing here shows it again.
            this.ApplicationButton.Hide();
        }
		#endregion	
		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                // Hiding first means the panel is no longer visible when its cached background and
                // graphic are disposed below.
                this.HidePanel();
                // Explicitly free transparency background image
                if (this._image != null)
                {
                    // The field is cleared before the bitmap is disposed, so Image and OnPaint
                    // find null rather than a disposed bitmap.
                    Image backgroundImage = this._image;
                    this._image = null;
                    backgroundImage.Dispose();
                }
                // Explicitly free transparency background and content images
                if (this.ProductGraphic != null)
                {
                    // Nulling the field after disposing keeps this block from running again for
                    // the same graphic.
                    this.ProductGraphic.Dispose();
                    this.ProductGraphic = null;
                }

                // Dispose .NET container
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
			base.Dispose( disposing );
		}

        /// <summary>
        /// The graphic at (140, 133) is 450 wide and so ends at x 590, inside the 604-wide panel.
        /// The heading, title and description sit below it at y 453, 540 and 615.
        /// </summary>
        private void InitializeComponent()
        {
            this.ApplicationLabel = new TransparentLabel();
            this.ProductGraphic = new ImageBox();
            this.ApplicationButton = new ImageButton();
            this.button1Title = new TransparentLabel();
            this.Button1Description1 = new TransparentLabel();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 12F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SubTitleXL;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(156, 453);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(400, 70);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "Product Label";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = "MainMenu.NUpText";
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SubTitleXL;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = 255;
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationButton
            // 
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(20, 20);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = 255;
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            // 
            // ProductGraphic
            // 
            this.ProductGraphic.Location = new System.Drawing.Point(140, 133);
            this.ProductGraphic.Name = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.DatabaseKey = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.Size = new System.Drawing.Size(450, 300);
            this.ProductGraphic.TabIndex = 2;
            this.ProductGraphic.Text = "imageButton1";
            this.ProductGraphic.Click += new System.EventHandler(this.Control_Click);
            // 
            // button1Title
            // 
            this.button1Title.DatabaseKey = null;
            this.button1Title.Font = new System.Drawing.Font("Arial", 11F);
            this.button1Title.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.button1Title.ForeColor = System.Drawing.Color.White;
            this.button1Title.IdentifierForControl = null;
            this.button1Title.Location = new System.Drawing.Point(128, 540);
            this.button1Title.Name = "button1Title";
            this.button1Title.Size = new System.Drawing.Size(426, 70);
            this.button1Title.StaticContentControl = true;
            this.button1Title.TabIndex = 42;
            this.button1Title.Text = "Description Title";
            this.button1Title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button1Title.TextAlignLocked = false;
            this.button1Title.TextColorKey = "MainMenu.QuadText";
            this.button1Title.TextDatabaseKey = null;
            this.button1Title.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.button1Title.TextMargin = 0;
            this.button1Title.TextOpacity = 255;
            this.button1Title.TextTrimming = System.Drawing.StringTrimming.Word;
            this.button1Title.TextUseParentText = true;
            this.button1Title.Trimming = System.Drawing.StringTrimming.Word;
            this.button1Title.Click += new System.EventHandler(this.Control_Click);
            // 
            // Button1Description1
            // 
            this.Button1Description1.DatabaseKey = null;
            this.Button1Description1.Font = new System.Drawing.Font("Arial", 10F);
            this.Button1Description1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.Button1Description1.ForeColor = System.Drawing.Color.White;
            this.Button1Description1.IdentifierForControl = null;
            this.Button1Description1.Location = new System.Drawing.Point(128, 615);
            this.Button1Description1.Name = "Button1Description1";
            this.Button1Description1.Size = new System.Drawing.Size(500, 440);
            this.Button1Description1.StaticContentControl = true;
            this.Button1Description1.TabIndex = 44;
            this.Button1Description1.Text = "Description 1";
            this.Button1Description1.TextAlignLocked = false;
            this.Button1Description1.TextColorKey = "MainMenu.QuadText";
            this.Button1Description1.TextDatabaseKey = null;
            this.Button1Description1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.UIButtonXL;
            this.Button1Description1.TextMargin = 0;
            this.Button1Description1.TextOpacity = 255;
            this.Button1Description1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1Description1.TextUseParentText = true;
            this.Button1Description1.Trimming = System.Drawing.StringTrimming.Word;
            this.Button1Description1.Click += new System.EventHandler(this.Control_Click);
            //
            // DoubleScreenPanelControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ApplicationButton);
            this.Controls.Add(this.ProductGraphic);
            this.Controls.Add(this.ApplicationLabel);
            this.Controls.Add(this.button1Title);
            this.Controls.Add(this.Button1Description1);
            this.Name = "DoubleScreenPanelControl";
            this.Size = new System.Drawing.Size(604, 900);
            this.ResumeLayout(false);
        }

        #endregion
		#region Public Interface
		/// <summary>
		/// Description: Showing the panel
		/// </summary>
		/// <param name="text"></param>
        /// <param name="button"></param>
        /// <param name="mText"></param>
        /// <param name="mTextDetail"></param>
		/// <returns>bool</returns>
        public virtual bool ShowPanel(string text, string button, string mText, string mTextDetail)
        {
            this.Visible = true;
            // Only the heading and title receive database keys; the description gets mTextDetail
            // as literal text.
            this.ApplicationLabel.DatabaseKey = text;
            this.ProductGraphic.Name = button;
            // The button argument becomes the graphic's name, its database key and the panel's
            // Tag, so a Click handler can read Tag to tell which product was chosen.
            this.ProductGraphic.DatabaseKey = button;
            this.Tag = button;
            this.ProductGraphic.Visible = true;
            this.button1Title.DatabaseKey = mText;
            this.Button1Description1.Text = mTextDetail;
            // Always returns true; nothing here reports failure.
            return true;
        }
        /// <summary>
        /// Description: Hiding the panel
        /// </summary>
        public virtual void HidePanel()
        {
            this.Visible = false;
        }
        #endregion Public Interface
        #region EventHandling
        private void Control_Click(object sender, EventArgs e)
        {
            // Re-raises a child's click as the panel's own Click with the same EventArgs, so
            // subscribers to the panel see clicks on any of its children.
            OnClick(e);
        }
        #endregion
        #region ITransparencyImageProvider Members

        /// <summary>
        /// Background image.
        /// </summary>
        public Image Image { get { return _image; } }
        /// <summary>
        /// Background image changed event.
        /// </summary>
        public event EventHandler ImageChanged;

        /// <summary>
        /// Refreshes the background image.
        /// </summary>
        public void RefreshBackground()
        {
            // Disposing and clearing the cache and then calling Invalidate makes the next OnPaint
            // rebuild the background and raise ImageChanged.
            if (_image != null)
                _image.Dispose();
            _image = null;
            Invalidate();
        }

        /// <summary>
        /// Underlying image changed handler.
        /// </summary>
        public EventHandler UnderlyingImageChangedHandler
        {
            // Returning null supplies no handler, so the cache changes only through
            // RefreshBackground or disposal.
            get { return null; } // never need to refresh our background.
        }
        #endregion
        #region Private members
        /// <summary>
        /// Cached background bitmap owned by this panel; null means it is rebuilt on the next
        /// paint.
        /// </summary>
        Image _image = null;
        #endregion

        #region Paint event handling
        /// <summary>
        /// Override the paint so we can use the GetBackground helper method.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draw background image
            if (_image == null)
            {
                // The background is built once and reused on later paints until RefreshBackground
                // clears it, and listeners are told each time a new one is built.
                _image = GuiUtils.GetBackground(this, true);
                RaiseImageChanged();
            }

            // If no background was produced, nothing is drawn. Otherwise the bitmap is drawn from
            // the top-left corner at its own size, not scaled to the panel.
            if (_image != null)
                e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
        }

        /// <summary>
        /// Disable the paint background because we draw the background in OnPaint.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // No need to do anything in OnPaintBackground as the OnPaint draws our
            // background pre-image.
        }
        /// <summary>
        /// Notify event handlers of image changed event.
        /// </summary>
        private void RaiseImageChanged()
        {
            // The event is raised with null EventArgs, so handlers must not read members of e.
            if (ImageChanged != null)
                ImageChanged(this, null);
        }
	    #endregion
	}
}
