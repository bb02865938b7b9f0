/*
 * Builds a 690 by 293 menu tile from a background image box, a title label, a marketing label, a
 * button and a slideshow, and forwards a click on any of them as a click on the tile itself.
 * ShowQuadrant makes the tile visible, stores the caller's tag, sets the database keys of both
 * labels and sets the slideshow rate before starting the requested sequence. HideQuadrant hides
 * the tile and stops the slideshow. Painting draws a background image that is captured once and
 * cached; RefreshBackground discards the cache so that the next paint captures it again and raises
 * ImageChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.Views.MainScreen;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.TaskEndManagement;

namespace Velneto.PM.Views.SelroTor
{
    /// <summary>
    /// Two-panel main menu tile with a label, a marketing message, a button and a slideshow.
    /// </summary>
    public class AppDoubleQuadrantControl : System.Windows.Forms.UserControl, ITransparentControl, ITransparencyImageProvider, IQuadControl, IAutomatedTestingSupport
    {
        private System.ComponentModel.Container components;

        TransparentLabel ApplicationLabel;
        ImageButton ApplicationButton;
        SlideShowControl ApplicationSlideshow;
        ZALSALIOAppSlideshowController SlideShowController;
        ImageBox DoublePanel;
        TransparentLabel MarketingLabel;
        Image _image;

        public AppDoubleQuadrantControl()
        {
            InitializeComponent();

            // InitializeComponent leaves the slideshow with a null controller, so the controller
            // must be attached here before ShowQuadrant sets its rate.
            SlideShowController = new ZALSALIOAppSlideshowController();
            ApplicationSlideshow.SlideShowController = SlideShowController;

            // This replaces the false value assigned in InitializeComponent.
            ApplicationSlideshow.UseCapturedBackground = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ApplicationSlideshow != null)
                {
                    // The handler is removed before disposing, and the field is set to null so
                    // that a second Dispose call skips this block.
                    ApplicationSlideshow.Click -= new System.EventHandler(this.Control_Click);
                    ApplicationSlideshow.Dispose();
                    ApplicationSlideshow = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ApplicationButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
            this.DoublePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();

            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kw_Bold_24_Arial;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.IdentifierForControl = null;
            this.ApplicationLabel.Location = new System.Drawing.Point(361, 212);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(243, 72);
            this.ApplicationLabel.StaticContentControl = true;
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "applicationlabel";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = null;
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kw_Bold_24_Arial;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = 255;
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);

            // 
            // MarketingLabel
            // 
            this.MarketingLabel.DatabaseKey = null;
            this.MarketingLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PaymentKioskMainMenuText1;
            this.MarketingLabel.ForeColor = System.Drawing.Color.White;
            this.MarketingLabel.IdentifierForControl = null;
            this.MarketingLabel.Location = new System.Drawing.Point(20, 30);
            this.MarketingLabel.Name = "MarketingLabel";
            this.MarketingLabel.Size = new System.Drawing.Size(260, 220);
            this.MarketingLabel.StaticContentControl = true;
            this.MarketingLabel.TabIndex = 0;
            this.MarketingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MarketingLabel.TextAlignLocked = false;
            this.MarketingLabel.TextColorKey = "MarketingMessage";
            this.MarketingLabel.TextDatabaseKey = null;
            this.MarketingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PaymentKioskMainMenuText1;
            this.MarketingLabel.TextMargin = 0;
            this.MarketingLabel.TextOpacity = 255;
            this.MarketingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingLabel.TextUseParentText = true;
            this.MarketingLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingLabel.Click += new System.EventHandler(this.Control_Click);

            // 
            // ApplicationButton
            // 
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.CN_Btn_DarkBlue;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.IdentifierForControl = "applicationButton1";
            this.ApplicationButton.Location = new System.Drawing.Point(613, 214);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "applicationButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CN_Btn_DarkBlue;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = 255;
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);

            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(300, 0);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.ShrinkTextToFit = true;
            this.ApplicationSlideshow.Size = new System.Drawing.Size(345, 211);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.UseCapturedBackground = false;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);


            // 
            // DoublePanel
            // 
            this.DoublePanel.DatabaseKey = "MainMenu.2UpPanel";
            this.DoublePanel.Location = new System.Drawing.Point(0, 0);
            this.DoublePanel.Name = "DoublePanel";
            this.DoublePanel.Size = new System.Drawing.Size(690, 293);
            this.DoublePanel.TabIndex = 58;
            this.DoublePanel.Click += new System.EventHandler(this.Control_Click);

            //
            // this
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.ApplicationButton);
            this.Controls.Add(this.ApplicationLabel);
            this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.MarketingLabel);
            this.Controls.Add(this.DoublePanel);
            this.Name = "AppDoubleQuadrantControl";
            this.Size = new System.Drawing.Size(690, 293);

            this.ResumeLayout(false);

        }

        /// <summary>
        /// All five child controls are wired to this handler, so subscribers to the tile's Click
        /// receive clicks from anywhere on the tile.
        /// </summary>
        private void Control_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        #region IQuadControl Members

        /// <summary>
        /// The button identifier is set to the same key as the title label, so IdentifierForControl
        /// returns TextDatabaseKey after this call. The rate is assigned on the controller before
        /// the sequence starts.
        /// </summary>
        public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, string MarketingTextKey, string MarketingTextContentKey, object tag)
        {
            this.Visible = true;
            this.Tag = tag;

            ApplicationLabel.DatabaseKey = TextDatabaseKey;
            MarketingLabel.DatabaseKey = MarketingTextKey;
            ApplicationButton.IdentifierForControl = TextDatabaseKey;

            SlideShowController.SlideShowRate = SlideshowRate;
            ApplicationSlideshow.StartSlideShow(SlideshowSequence);
            return (true);
        }

        /// <summary>
        /// This overload works like the longer one, except that it sets the marketing label's key
        /// to an empty string.
        /// </summary>
        public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, object tag)
        {
            this.Visible = true;
            this.Tag = tag;

            ApplicationLabel.DatabaseKey = TextDatabaseKey;
            MarketingLabel.DatabaseKey = "";
            ApplicationButton.IdentifierForControl = TextDatabaseKey;

            SlideShowController.SlideShowRate = SlideshowRate; 
            ApplicationSlideshow.StartSlideShow(SlideshowSequence);
            return (true);
        }


        /// <summary>
        /// The tag and the label keys stay as ShowQuadrant left them.
        /// </summary>
        public void HideQuadrant()
        {
            this.Visible = false;
            ApplicationSlideshow.StopSlideShow();
        }

        #endregion

        #region ITransparencyImageProvider Members

        public Image Image
        {
            get
            {
                return (_image);
            }
        }

        public event EventHandler ImageChanged;

        /// <summary>
        /// The field must be set to null after disposal, because OnPaint captures a new image only
        /// when the field is null and would otherwise draw the disposed one.
        /// </summary>
        public void RefreshBackground()
        {
            if (_image != null)
            {
                _image.Dispose();
            }

            _image = null;
            
            //this should cause the image to be re-captured on the next OnPaint event.
            Invalidate();
        }

        public EventHandler UnderlyingImageChangedHandler
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ITransparentControl Members

        /// <summary>
        /// A capture happens on the first paint and on the first paint after each
        /// RefreshBackground. The second check covers GetBackground returning null, in which case
        /// nothing is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null)
            {
                _image = GuiUtils.GetBackground(this, true);
                RaiseImageChanged();
            }

            if (_image != null)
            {
                e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
            }
        }
 
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //Provide no implementaiton on paint background, this is necessary to avoid flickering that result from the handling of 
            //OnPaintBackground by backing class. 
        }

        /// <summary>
        /// The event is raised with null event arguments.
        /// </summary>
        private void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }

        #endregion

        #region IAutomatedTestingSupport Members

        /// <summary>
        /// ShowQuadrant overwrites any value set here.
        /// </summary>
        public string IdentifierForControl
        {
            get
            {
                return (ApplicationButton.IdentifierForControl);
            }
            set
            {
                ApplicationButton.IdentifierForControl = value;
            }
        }

        /// <summary>
        /// The getter always returns true, and the setter discards its value.
        /// </summary>
        public bool StaticContentControl
        {
            get
            {
                return (true);
            }
            set
            {
            }
        }
        #endregion
    }
}
