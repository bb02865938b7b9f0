/*
 * Shows one product tile: a caption label and a product image, each filled from a database key set
 * by ShowQuadrant, with no animation or marketing text. Clicks on either child are re-raised as
 * this control's Click. Painting draws a background image that is fetched on the first paint and
 * reused until RefreshBackground disposes it and invalidates the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Summary description for ScreenQuadrantControl.
    /// </summary>
    internal class ScreenQuadrantControl : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControl, IAutomatedTestingSupport
    {
    
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ApplicationLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox ProductGraphic;
        #region ITransparencyImageProvider
        /// <summary>
        /// Background cached by the first OnPaint and replaced only after RefreshBackground sets it
        /// back to null.
        /// </summary>
        private Image _image = null;

        public Image Image 
        {
            get { return _image; }
        }

        public event EventHandler ImageChanged;

        public EventHandler UnderlyingImageChangedHandler { get { return null; } }

        /// <summary>
        /// Disposes the cached image and invalidates; the next OnPaint fetches a fresh one and
        /// raises ImageChanged.
        /// </summary>
        public void RefreshBackground()
        {
            if (_image != null)
                _image.Dispose();
            _image = null;

            Invalidate();
        }
        #endregion
        
        
        public ScreenQuadrantControl()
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
                if (ProductGraphic != null)
                    ProductGraphic.Dispose();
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
            // ScreenQuadrantControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(ProductGraphic);
            this.Controls.Add(ApplicationLabel);
            this.Name = "ScreenQuadrantControl";
            this.Size = new System.Drawing.Size(401, 330);
            this.ResumeLayout(false);
        }
        #endregion

        #region IScreenQuadControl implementation
        /// <summary>
        /// Makes the control visible and applies only the text and button keys. The button key also
        /// becomes ProductGraphic.Name and the control's Tag, which IdentifierForControl then
        /// returns. Always returns true.
        /// </summary>
        public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
        {
            Visible = true;
            ApplicationLabel.DatabaseKey = text;
            ProductGraphic.DatabaseKey = button;
            ProductGraphic.Name = button;
            Tag = button;
            return true;
        }

        /// <summary>
        /// Only hides the control; the keys set by ShowQuadrant stay in place for the next show.
        /// </summary>
        public virtual void HideQuadrant()
        {
            Visible = false;
        }
        #endregion


        /// <summary>
        /// Re-raises a click on either child as this control's Click with the same event args.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            OnClick( e );
        }

#region ITransparencyImageProvider, ITransparentControl

        /// <summary>
        /// Fetches the background from GuiUtils.GetBackground when none is cached and raises
        /// ImageChanged. It then draws the image unscaled at its own size from the top-left corner.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
             // First check for cached image and use it if available.
             if (_image == null)
             {
                 _image = GuiUtils.GetBackground(this, true);
                 RaiseImageChanged();
             }

            //We don't want control image be distorted
            if (_image != null)
            {
                e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
            }
        }

        /// <summary>
        /// Left empty so no BackColor fill is painted under the cached image.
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
        /// Mirrors ProductGraphic.Name, which ShowQuadrant also overwrites with the button key.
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
        /// Always reports true; any assigned value is discarded.
        /// </summary>
        public bool StaticContentControl
        {
            get
            {
                return true;
            }
            set
            {
                // nothing to do here
                // set to always true;
            }
        }
        #endregion
    }
}
