using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using System.IO;

using Velneto.PM.Views.SelroTor;
using Velneto.PM.ModuleSupport.TopScreenModule;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.SelroTor
{
	/// <summary>
	/// Quadrant control that shows the top level slideshow and its launch hot spot.
	/// </summary>
	public class AppQuadTopLevelControl : UserControl, ITransparentControl, ITransparencyImageProvider, IQuadControl, IAutomatedTestingSupport, ITopScreenQuadControl
	{
		private Container components;
		private SlideShowControl ApplicationSlideshow;
        private ImageBox DoublePanel;
        public event TopScreenEventHandler TopScreenClicked;


		ISlideShowController3 SlideShowController;
		public AppQuadTopLevelControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            Velneto.RetailPlatform.Media.Languages.Changed += new System.EventHandler(Languages_Changed);

			if (Directory.Exists(TopLevelLocation))
			{
                // Set up slideshow
				SlideShowController = new TopScreenSlideShowController();
				((ISlideShowController)SlideShowController).CurrentSlideShow = TopLevelLocation;
                ApplicationSlideshow.SlideShowController = (ISlideShowController)SlideShowController;
				ApplicationSlideshow.UseCapturedBackground = true;
			}
		}

        void Languages_Changed(object sender, System.EventArgs e)
        {
            if (ApplicationSlideshow.SlideShowController != null)
            {
                //stop slideshow and restart since the sequence file has changed
                ApplicationSlideshow.StopSlideShow();
                ApplicationSlideshow.StartSlideShow(TopLevelLocation);
            }
        }


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				Velneto.RetailPlatform.Media.Languages.Changed -= new System.EventHandler(Languages_Changed);
                if (ApplicationSlideshow != null)
                {
                    this.ApplicationSlideshow.Load -= new System.EventHandler(this.ApplicationSlideshow_Load);
                    this.ApplicationSlideshow.HotSpotTouched -= new Velneto.RetailPlatform.Gui.WinForm.SlideShowEventHandler(this.ApplicationSlideshow_HotSpotTouched);
                    this.ApplicationSlideshow.Click -= new System.EventHandler(this.Control_Click);
                    ApplicationSlideshow.Dispose();
                    ApplicationSlideshow = null;
                }

				if(components != null)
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
            this.ApplicationSlideshow = new SlideShowControl();
            this.DoublePanel = new ImageBox();
            this.SuspendLayout();
            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(0, 0);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.ShrinkTextToFit = true;
            this.ApplicationSlideshow.Size = new System.Drawing.Size(345, 293);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.UseCapturedBackground = false;
            this.ApplicationSlideshow.Load += new System.EventHandler(this.ApplicationSlideshow_Load);
            this.ApplicationSlideshow.HotSpotTouched += new Velneto.RetailPlatform.Gui.WinForm.SlideShowEventHandler(this.ApplicationSlideshow_HotSpotTouched);
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
            // 
            // DoublePanel
            // 
            this.DoublePanel.DatabaseKey = "MainMenu.2UpPanel";
            this.DoublePanel.Location = new System.Drawing.Point(0, 0);
            this.DoublePanel.Name = "DoublePanel";
            this.DoublePanel.Size = new System.Drawing.Size(345, 293);
            this.DoublePanel.TabIndex = 58;
            this.DoublePanel.Click += new System.EventHandler(this.Control_Click);

			// AppQuadTopLevelControl
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.DoublePanel);
			this.Name = "AppQuadTopLevelControl";
			this.Size = new System.Drawing.Size(386, 293);
            this.ResumeLayout(false);
		}
		#endregion


        private void Control_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        void ApplicationSlideshow_HotSpotTouched(SlideShowControl sender, string arg)
        {
            if (TopScreenClicked != null)
            {
                TopScreenClicked(TopScreen.Officer.LowerApplicationLaunchMenu, (Dictionary<string, object>)TopScreen.Officer.LowerApplicationOneTimeSettings);
            }
        }

        #region ITopScreenQuadControl
        public void GetTopScreenInformation(out string menu, out Dictionary<string, object> oneTimeSettings)
        {
            // Get top screen menu
            menu = TopScreen.Officer.LowerApplicationLaunchMenu;
            oneTimeSettings = (Dictionary<string, object>)TopScreen.Officer.LowerApplicationOneTimeSettings;
        }


        public void SetTopScreenHotSpotVisible(bool hotSpotButtonVisibleAndActive)
        {
            if (SlideShowController == null)
            {
                return;
            }
            if (hotSpotButtonVisibleAndActive)
            {
                SlideShowController.GetSetCurrentSlideNumberOfHotSpots = 1;
                if (TopScreen.Officer.LowerAppButtonImagePath() != null)
                {
                    //Set the image for the hot spot control
                    SlideShowController.CurrentHotSpotImage = System.Drawing.Image.FromFile(TopScreen.Officer.LowerAppButtonImagePath());
                    SlideShowController.CurrentHotSpotText = MediaSupport.Instance.GetTextString(TopScreen.Officer.LowerApplicationLaunchText);
                }
                SlideShowController.DrawHotSpotRect = true;
                SlideShowController.CurrentSlideHotSpotRect = TopScreen.Officer.LowerLaunchBtnRect;
                SlideShowController.CurrentSlideHotSpotTextRect = TopScreen.Officer.LowerLaunchTextRect;
                SlideShowController.LaunchTextColor = TopScreen.Officer.LowerLaunchTextColor;
            }
            else
            {
                SlideShowController.GetSetCurrentSlideNumberOfHotSpots = 0;
                SlideShowController.DrawHotSpotRect = false;
            }
        }
        #endregion

		#region IQuadControl Members

		/// <summary>
		/// Shows the quadrant with the passed in slideshow sequence and slideshow refresh rate.
		/// </summary>
		/// <param name="SlideshowSequence">The file name of the slideshow. Relative to the QuadrantConfiguration.SlideshowBaseFolder
		/// found in the Environment database.</param>
		/// <param name="SlideshowRate">The rate in seconds at which the slideshow should refresh.</param>
		/// <param name="TextDatabaseKey">The dot deliniated database key used to retrieve the quad controls's heading text.</param>
		/// <param name="MarketingTextKey">The textbox (MediaPlayerUser) key that should be used for overlaying text.</param>
		/// <param name="MarketingTextContentKey">The Namespace.Tag of the text that should be displayed in the MarketingTextKey.</param>
		/// <param name="tag">Place an object here that you want to use to identify
		/// this quadrant. Retrieve it in the visibility changed event from the
		/// quadrant's tag property. (Useful when multiple quadrants are using the same
		/// visibility changed event handler.</param>
		/// <returns>True if the quadrant was visibile. False otherwise.</returns>
		public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, string MarketingTextKey, string MarketingTextContentKey, object tag)
		{
            Tag = tag;
			if(ApplicationSlideshow.SlideShowController != null)
			{
                ApplicationSlideshow.StartSlideShow(TopLevelLocation);
                if (SlideShowController.NumberOfCurrentSlides > 0)
                {
                    Visible = true;
                    ApplicationSlideshow.Visible = true;
                }
                else
                {
                    Visible = false;
                    ApplicationSlideshow.Visible = false;
                }
			}
			return Visible;
		}

		/// <summary>
		/// Shows the quadrant with the passed in slideshow sequence and slideshow refresh rate.
		/// </summary>
		/// <param name="SlideshowSequence">The file name of the slideshow. Relative to the QuadrantConfiguration.SlideshowBaseFolder
		/// found in the Environment database.</param>
		/// <param name="SlideshowRate">The rate in seconds at which the slideshow should refresh.</param>
		/// <param name="TextDatabaseKey">The dot deliniated database key used to retrieve the quad controls's heading text.</param>
		/// <param name="tag">Place an object here that you want to use to identify
		/// this quadrant. Retrieve it in the visibility changed event from the
		/// quadrant's tag property. (Useful when multiple quadrants are using the same
		/// visibility changed event handler.</param>
		/// <returns>True if the quadrant was visibile. False otherwise.</returns>
		public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, object tag)
		{
            Tag = tag;
			if(ApplicationSlideshow.SlideShowController != null)
			{
				ApplicationSlideshow.StartSlideShow(TopLevelLocation);
                if (SlideShowController.NumberOfCurrentSlides > 0)
                {
                    Visible = true;
                    ApplicationSlideshow.Visible = true;
                }
                else
                {
                    Visible = false;
                    ApplicationSlideshow.Visible = false;
                }
			}
			return Visible;
		}

		public void HideQuadrant()
		{
            this.Visible = false;
            if (ApplicationSlideshow.SlideShowController != null)
            {
                ApplicationSlideshow.StopSlideShow();
            }
		}

		public string TopLevelLocation
		{
			get
			{
                return TopScreen.Officer.LowerTopLevelLocation;
			}
		}

		#endregion

        #region ITransparencyImageProvider Members

        Image _image = null;
        public Image Image
        {
            get
            {
                return _image;
            }
        }

        public event EventHandler ImageChanged;

        public void RefreshBackground()
        {
            if (_image != null)
            {
                _image.Dispose();
            }
            _image = null;
            Invalidate();
        }

        public EventHandler UnderlyingImageChangedHandler
        {
            get { return null; }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (_image == null) //grab the background image ro draw transparently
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
        }

        void RaiseImageChanged()
        {
            if (ImageChanged != null)
            {
                ImageChanged(this, null);
            }
        }


        #endregion


        #region IAutomatedTestingSupport Members

        public string IdentifierForControl
        {
            get { return ""; }
            set { }
        }

        public bool StaticContentControl
        {
            get { return true; }
            set { }
        }

        #endregion

        private void ApplicationSlideshow_Load(object sender, EventArgs e)
        {

        }
	}
}
