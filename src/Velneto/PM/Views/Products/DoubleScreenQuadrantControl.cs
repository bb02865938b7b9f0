/*
 * Shows one product tile made of a caption label, a product image and a marketing text label. Each
 * one gets its content from a database key set by ShowQuadrant. When an animation is given, a
 * looping Flash movie is laid exactly over the image. Clicks on any child, and left-button presses
 * on the Flash player, are re-raised as this control's own Click, so a parent listens in one
 * place. HideQuadrant tears the player down and hides the control, and Dispose calls it first.
 * Painting draws a background image that is fetched once and cached until RefreshBackground drops
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Media;
using AxShockwaveFlashObjects;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Summary description for DoubleScreenQuadrantControl.
    /// </summary>
    internal class DoubleScreenQuadrantControl : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControl, IAutomatedTestingSupport
    {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ApplicationLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox ProductGraphic;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MarketingText;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MarketingTextDetail;
        /// <summary>
        /// Set only by ShowQuadrant when an animation is given, and set back to null by
        /// HideQuadrant; null means no movie is on screen.
        /// </summary>
        private myAxShockwaveFlash flashViewer = null;

        /// <summary>
        /// Flash host that takes left-button presses in its window procedure and turns them into a
        /// MyClick notification.
        /// </summary>
        private class myAxShockwaveFlash : AxShockwaveFlash
        {
            private const int WM_LBUTTONDOWN = 0x0201;

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                switch (m.Msg)
                {
                    // The press is not passed to base.WndProc, so the movie never receives it;
                    // only MyClick subscribers learn of it.
                    case WM_LBUTTONDOWN:
                        {
                            if (MyClick != null)
                                MyClick();
                            break;
                        }
                    default:
                        {

                            // Every other message gets the normal ActiveX handling.
                            base.WndProc(ref m);
                            break;
                        }
                }
            }

            public delegate void FlashClickHandler();
            public event FlashClickHandler MyClick;
        }

        #region ITransparencyImageProvider
        /// <summary>
        /// Background cached by the first OnPaint; this control owns it and disposes it in
        /// RefreshBackground and Dispose.
        /// </summary>
        private Image _image = null;

            public Image Image 
        {
            get { return _image; }
        }

        public event EventHandler ImageChanged;

        public EventHandler UnderlyingImageChangedHandler { get { return null; } }

        /// <summary>
        /// Disposes the cached image and invalidates; the next OnPaint fetches a new one and raises
        /// ImageChanged.
        /// </summary>
        public void RefreshBackground()
        {
            if (_image != null)
                _image.Dispose();
            _image = null;

            Invalidate();
        }
        #endregion
        

        public DoubleScreenQuadrantControl()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // Stops, removes and disposes any Flash player before the image and child controls
                // are released.
                HideQuadrant();
                
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }
                if (ProductGraphic != null)
                {
                    ProductGraphic.Dispose();
                    ProductGraphic = null;
                }
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingTextDetail = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProductGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(80, 259);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(240, 54);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "transparentLabel1";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = null;
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = 255;
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // MarketingText
            // 
            this.MarketingText.DatabaseKey = null;
            this.MarketingText.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MarketingText.ForeColor = System.Drawing.Color.White;
            this.MarketingText.Location = new System.Drawing.Point(402, 12);
            this.MarketingText.Name = "MarketingText";
            this.MarketingText.Size = new System.Drawing.Size(401, 300);
            this.MarketingText.TabIndex = 0;
            this.MarketingText.Text = "transparentLabel1";
            this.MarketingText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MarketingText.TextAlignLocked = false;
            this.MarketingText.TextColorKey = null;
            this.MarketingText.TextDatabaseKey = null;
            this.MarketingText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MarketingText.TextMargin = 0;
            this.MarketingText.TextOpacity = 255;
            this.MarketingText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.TextUseParentText = true;
            this.MarketingText.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.Click += new System.EventHandler(this.Control_Click);
            // 
            // MarketingTextDetail
            // 
            this.MarketingTextDetail.DatabaseKey = null;
            this.MarketingTextDetail.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingTextDetail.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MarketingTextDetail.ForeColor = System.Drawing.Color.White;
            this.MarketingTextDetail.Location = new System.Drawing.Point(412, 108);
            this.MarketingTextDetail.Name = "MarketingTextDetail";
            this.MarketingTextDetail.Size = new System.Drawing.Size(391, 204);
            this.MarketingTextDetail.TabIndex = 0;
            this.MarketingTextDetail.Text = "transparentLabel1";
            this.MarketingTextDetail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MarketingTextDetail.TextAlignLocked = false;
            this.MarketingTextDetail.TextColorKey = null;
            this.MarketingTextDetail.TextDatabaseKey = null;
            this.MarketingTextDetail.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this.MarketingTextDetail.TextMargin = 0;
            this.MarketingTextDetail.TextOpacity = 255;
            this.MarketingTextDetail.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingTextDetail.TextUseParentText = true;
            this.MarketingTextDetail.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingTextDetail.Click += new System.EventHandler(this.Control_Click);
            // 
            // ProductGraphic
            // 
            this.ProductGraphic.Location = new System.Drawing.Point(80, 9);
            this.ProductGraphic.Name = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.DatabaseKey = "GREETING_STATIONERY_CARD_GRAPHIC";
            this.ProductGraphic.Size = new System.Drawing.Size(240, 240);
            this.ProductGraphic.TabIndex = 2;
            this.ProductGraphic.Text = "imageButton1";
            this.ProductGraphic.Click += new System.EventHandler(this.Control_Click);
            // 
            // DoubleScreenQuadrantControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(ProductGraphic);
            this.Controls.Add(ApplicationLabel);
            this.Controls.Add(MarketingText);
            this.Name = "DoubleScreenQuadrantControl";
            this.Size = new System.Drawing.Size(345, 293);
            this.ResumeLayout(false);
        }
        #endregion

        #region IScreenQuadControl implementation
        /// <summary>
        /// Makes the control visible and points the label, image and marketing text at the given
        /// keys. The button key also becomes the image's Name and the control's Tag, so
        /// IdentifierForControl then returns it. With a non-empty animation a new Flash player is
        /// built over the image. Always returns true.
        /// </summary>
        public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
        {
            Visible = true;
            ApplicationLabel.DatabaseKey = text;
            ProductGraphic.Name = button;
            ProductGraphic.DatabaseKey = button;
            Tag = button;
            MarketingText.DatabaseKey = mText;

            if (animation != null && animation.Length > 0)
            {
                ProductGraphic.Visible = true;
                flashViewer = new myAxShockwaveFlash();
                flashViewer.BeginInit();
                SuspendLayout();
 
                // flashViewer
                // 
                flashViewer.Enabled = false;
                flashViewer.Name = "flashViewer";
                flashViewer.TabIndex = 10;

                // Child index 0 is the front of the z-order, so the player covers ProductGraphic,
                // which has the same bounds.
                Controls.Add(flashViewer);
                    Controls.SetChildIndex(flashViewer, 0);
                // Removing before adding leaves exactly one Flash_Click subscription on this
                // player.
                flashViewer.MyClick -= new myAxShockwaveFlash.FlashClickHandler(Flash_Click);
                flashViewer.MyClick += new myAxShockwaveFlash.FlashClickHandler(Flash_Click);
                // Movie and the other player properties are set only after EndInit and after the
                // player joins Controls, because an AxHost needs its underlying ActiveX object
                // before such properties can be set.
                flashViewer.EndInit();

                flashViewer.Movie = FlashVars.GetMultiMedia(MediaSupport.Instance, animation);
                FlashVars.SetFlashVars(flashViewer);
                // 240x240 at (80,9) matches ProductGraphic's designer bounds, so the movie hides
                // the image exactly.
                flashViewer.Size = new System.Drawing.Size(240, 240);
                flashViewer.Location = new Point(80,9);
                flashViewer.ScaleMode = 2; //exact fit
                flashViewer.Visible = true;
                flashViewer.Loop = true;
                flashViewer.Play();
                flashViewer.Loop = true;

                // Ends the suspension started above without forcing an immediate layout pass.
                ResumeLayout(false);
            }
            else
            {
                ProductGraphic.Visible = true;
            }
            return true;
        }

        /// <summary>
        /// With a player present, stops the movie, clears it, unsubscribes, removes and disposes
        /// the player, then hides the control. With no player it only hides the control, so
        /// repeated calls do nothing more.
        /// </summary>
        public virtual void HideQuadrant()
        {
            if (flashViewer != null)
            {
                flashViewer.Stop();
                flashViewer.Movie = "";
                flashViewer.MyClick -= new myAxShockwaveFlash.FlashClickHandler(Flash_Click);
                flashViewer.Visible = false;
                Controls.Remove(flashViewer);
                flashViewer.Dispose();
                flashViewer = null;
            }
            Visible = false;
        }
        #endregion


        /// <summary>
        /// Every child's click, and the Flash click, is re-raised as this control's Click with the
        /// same event args.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            OnClick( e );
        }

        /// <summary>
        /// Builds a left-button, single-click MouseEventArgs at fixed coordinates (177,126) with
        /// zero wheel delta and forwards it as if ProductGraphic had been clicked.
        /// </summary>
        private void Flash_Click()
        {
            System.Windows.Forms.MouseEventArgs eventArgs = new MouseEventArgs(
                System.Windows.Forms.MouseButtons.Left, 1, 177, 126, 0);

            Control_Click(ProductGraphic, eventArgs  );
        }

        private void panel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point myPoint = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
            Point myPoint2Client =
                ((Control)sender).Parent.PointToClient(myPoint);

            if (flashViewer != null && flashViewer.Visible)
            {
                if (flashViewer.Bounds.Contains(myPoint2Client))
                {
                    MessageBox.Show("Clicked in flash player!");
                }
            }
        }


#region ITransparencyImageProvider, ITransparentControl

        /// <summary>
        /// On the first paint, or after RefreshBackground, gets the image from
        /// GuiUtils.GetBackground and raises ImageChanged. It then draws the cached image unscaled
        /// at its own size from the top-left corner.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
             // First check for cached image and use it if available.
             if (_image == null)
             {
                 _image = GuiUtils.GetBackground(this , true);
                 RaiseImageChanged();
             }

            //We don't want control image be distorted
            if (_image != null)
            {
                    e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
            }
        }

        /// <summary>
        /// Left empty so the base class does not fill the area with BackColor before OnPaint draws
        /// the cached image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //DO NOT call base code.
        }
#endregion
        /// <summary>
        /// Listeners receive this control as sender and null event args.
        /// </summary>
        private void RaiseImageChanged()
        {
             if (ImageChanged != null)
                 ImageChanged(this, null);
        }
        #region IAutomatedTestingSupport Members

        /// <summary>
        /// Reads and writes ProductGraphic.Name, which ShowQuadrant also overwrites with the button
        /// key.
        /// </summary>
        public string IdentifierForControl
        {
            get
            {
                return ProductGraphic.Name;
            }
            set
            {
                    ProductGraphic.Name = value;
            }
        }
        #endregion

        #region ITransparentControl Members

        /// <summary>
        /// Reports true whatever is assigned, since the setter discards the value.
        /// </summary>
        public bool StaticContentControl
        {
            get
            {
                return true;
            }
            set
            {
                    // no-op, since we chose it is true
            }
        }
        #endregion
    }
}
