/*
 * One menu tile, made of a text label, a hidden product graphic, a hidden button and an image
 * slideshow. ShowQuadrant assigns the database keys and starts the slideshow, and clicks on any
 * child are raised again as the tile's own Click. For transparency, the tile paints a cached
 * background image and announces each new capture through ImageChanged. RefreshBackground drops
 * the cache, so the next paint captures it again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.MainScreen
{
    internal class ScreenQuadrantControlXL : System.Windows.Forms.UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControlXL, IAutomatedTestingSupport
    {
        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ApplicationLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox ProductGraphic;
        private Velneto.RetailPlatform.Gui.WinForm.SlideShowControl ApplicationSlideshow;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton ApplicationButton;
        private ZALSALIOAppSlideshowController SlideShowController;
        /// <summary>
        /// Cached background; null means the next OnPaint captures a new one.
        /// </summary>
        private System.Drawing.Image _image;

        public ScreenQuadrantControlXL()
        {
            // Instantiate specific subclass of SlideShowController that we need so that
            // we can use the file caching if Kiosk mode will benefit from it.
            SlideShowController = new ZALSALIOAppSlideshowController();

            // Initialize controls.
            InitializeComponent();
            // Attached after InitializeComponent, because the designer code sets
            // SlideShowController to null.
            ApplicationSlideshow.SlideShowController = SlideShowController;
            ApplicationSlideshow.UseCapturedBackground = true;
            // The button starts hidden, and nothing in this class shows it again.
            this.ApplicationButton.Hide();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ProductGraphic != null)
                {
                    this.ProductGraphic.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }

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
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProductGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApplicationButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
            this.SuspendLayout();
            //
            // ApplicationLabel
            //
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(86, 299);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(316, 95);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "transparentLabel1";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = "MainMenu.NUpText";
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = ((System.Byte)(255));
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            //
            // ProductGraphic
            //
            this.ProductGraphic.DatabaseKey = "GREETING_PHOTO_CARD_GRAPHIC";
            this.ProductGraphic.Location = new System.Drawing.Point(80, 9);
            this.ProductGraphic.Name = "ProductGraphic";
            this.ProductGraphic.Size = new System.Drawing.Size(240, 240);
            this.ProductGraphic.TabIndex = 2;
            this.ProductGraphic.Text = "imageButton1";
            this.ProductGraphic.Click += new System.EventHandler(this.Control_Click);
            //
            // ApplicationButton
            //
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(305, 217);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
                this.ApplicationButton.TextAlignLocked = false;
                this.ApplicationButton.TextColorKey = null;
                this.ApplicationButton.TextDatabaseKey = null;
                this.ApplicationButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
                this.ApplicationButton.TextMargin = 0;
                this.ApplicationButton.TextOpacity = ((System.Byte)(255));
                this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
                this.ApplicationButton.TextUseParentText = false;
                this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
                this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            //
            // ApplicationSlideshow
            //
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(0, 0);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.Size = new System.Drawing.Size(488, 294);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
            //
            // ScreenQuadrantControl
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ApplicationButton);
            this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.ProductGraphic);
            this.Controls.Add(this.ApplicationLabel);
            this.Name = "ScreenQuadrantControl";
            this.Size = new System.Drawing.Size(488, 389);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Makes the tile visible and sets the label key and the graphic key, while the graphic
        /// itself stays hidden. It then sets the slide rate to 3 and starts the slideshow for the
        /// animation key. Always returns true.
        /// </summary>
        public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
        {
            this.Visible = true;
            this.ApplicationLabel.DatabaseKey = text;
            this.ProductGraphic.DatabaseKey = button;
            // Renaming the graphic also changes IdentifierForControl, which reads this name.
            this.ProductGraphic.Name = button;
            this.ProductGraphic.Visible = false;
           

            SlideShowController.SlideShowRate = 3;
            ApplicationSlideshow.StartSlideShow(animation);
            // The form overwrites this Tag with the slot index right after the call.
            this.Tag = button;

            return true;
        }

        public virtual void HideQuadrant()
        {
            (this as Control).Visible = false;
        }

        /// <summary>
        /// Raising the tile's own Click makes the tile, not the child, the sender seen by
        /// subscribers such as the form's appButton_Click.
        /// </summary>
        private void Control_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        #region ITransparentControl Members

        public System.Drawing.Image Image
        {
            get { return _image; }
        }

        public event EventHandler ImageChanged;


        public EventHandler UnderlyingImageChangedHandler
        {
            // No handler is offered, so callers get null here.
            get { return null; }
        }


        /// <summary>
        /// Disposing and clearing the cache, then invalidating, makes the next OnPaint capture a
        /// new background and raise ImageChanged.
        /// </summary>
        public void RefreshBackground()
        {
            if (_image != null)
            {
                _image.Dispose();
            }

            _image = null;
            this.Invalidate();
        }

        #endregion

        #region overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null)
            {
                // Captured only when the cache is empty; subscribers are notified once per
                // capture.
                _image = GuiUtils.GetBackground(this, true);
                RaiseImageChanged();
            }

            if (null != _image)
            {
                e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
            }
        }

        /// <summary>
        /// Left empty because OnPaint draws the whole client area from the cached image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Don't call base.OnPaintBackground
            // as it will override COntrol/Image sharing
        }

        #endregion

        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                // Event arguments are passed as null.
                ImageChanged(this, null);
            }
        }


        #region IScreenQuadControl implementation

        /// <summary>
        /// Tag the quadrant control for automation purposes
        /// </summary>
        public string IdentifierForControl
        {
            get
            {
               return this.ProductGraphic.Name;
            }
            set
            {
                this.ProductGraphic.Name = value;
            }
        }

        /// <summary>
        /// Static control needs to ensure it participates 
        /// in screenshot comparison testing properly.
        /// </summary>
        public bool StaticContentControl
        {
            get
            {
                // The setter ignores its value, so the true assigned by the form's designer code
                // has no effect.
                return true;    // always static
            }
            set
            {
                // do nothing
            }
        }

        #endregion

    }

 }
