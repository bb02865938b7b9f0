namespace Velneto.PM.Views.SelroTor
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Text;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	using Microsoft.ApplicationBlocks.UIProcess;

	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Gui.WinForm;
	using Velneto.RetailPlatform.ProductSupport;
	using Velneto.RetailPlatform.Media;
	using Velneto.PM.TaskEndManagement;
	using Velneto.RetailPlatform.ShoppingCart;
	using Velneto.RetailPlatform.Device;
	using Velneto.PM.Common.Session;
	using Velneto.PM.AppObjects;


	using Velneto.RetailPlatform.Logging;
	using Velneto.PM.ModuleSupport.TopScreenModule;
	using Velneto.PM.GUIComponents;

	public class AppTopLevelControl : System.Windows.Forms.UserControl, ITransparentControl, ITransparencyImageProvider, IQuadControl, IAutomatedTestingSupport, ITopScreenQuadControl
	{
		private System.ComponentModel.Container components;
		private SlideShowControl ApplicationSlideshow;
		
		
		private ImageBox DoublePanel;
		

		public event TopScreenEventHandler TopScreenClicked;
		private ISlideShowController3 SlideShowController;
	
		public AppTopLevelControl()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();


			


			Languages.Changed += new System.EventHandler(this.Languages_Changed); 
			if (Directory.Exists(TopLevelLocation))
			{
				SlideShowController = new TopScreenSlideShowController();				
				this.SlideShowController.CurrentSlideShow = this.TopLevelLocation ;				
				this.ApplicationSlideshow.SlideShowController = SlideShowController as ISlideShowController ;				
				this.ApplicationSlideshow.UseCapturedBackground = true;
			}
		}


		~AppTopLevelControl()
		{
			Languages.Changed -= new EventHandler(Languages_Changed);
			this.ApplicationSlideshow.HotSpotTouched -= new SlideShowEventHandler(ApplicationSlideshow_HotSpotTouched);
		}

		private void Languages_Changed(object sender, System.EventArgs e)
		{
			if (this.ApplicationSlideshow.SlideShowController != null)
			{
				this.ApplicationSlideshow.StopSlideShow();
				this.ApplicationSlideshow.StartSlideShow(this.TopLevelLocation);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{ 
			if (disposing)
			{
				if (ApplicationSlideshow!=null)
				{
					ApplicationSlideshow.Load -= new System.EventHandler(this.ApplicationSlideshow_Load);
					this.ApplicationSlideshow.HotSpotTouched -= new SlideShowEventHandler(ApplicationSlideshow_HotSpotTouched);
					ApplicationSlideshow.Click -= new System.EventHandler(this.Control_Click);
					ApplicationSlideshow.Dispose ();
					ApplicationSlideshow = null; 
				}

				Velneto.RetailPlatform.Media.Languages.Changed -= new EventHandler(Languages_Changed);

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
			this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
			this.DoublePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// ApplicationSlideshow
			// 
			this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
			this.ApplicationSlideshow.Location = new System.Drawing.Point(0, 0);
			this.ApplicationSlideshow.Name = "ApplicationSlideshow";
			this.ApplicationSlideshow.ShrinkTextToFit = true;
			this.ApplicationSlideshow.Size = new System.Drawing.Size(692, 586);
			this.ApplicationSlideshow.SlideShowController = null;
			this.ApplicationSlideshow.TabIndex = 3;
			this.ApplicationSlideshow.UseCapturedBackground = false;
			this.ApplicationSlideshow.HotSpotTouched += new Velneto.RetailPlatform.Gui.WinForm.SlideShowEventHandler(this.ApplicationSlideshow_HotSpotTouched);
			this.ApplicationSlideshow.Load += new System.EventHandler(this.ApplicationSlideshow_Load);
			this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
			// 
			// DoublePanel
			// 
            this.DoublePanel.DatabaseKey = "MainMenu.2UpPanel";
			this.DoublePanel.Location = new System.Drawing.Point(0, 0);
			this.DoublePanel.Name = "DoublePanel";
			this.DoublePanel.Size = new System.Drawing.Size(690, 586);
			this.DoublePanel.TabIndex = 58;
			this.DoublePanel.Click += new System.EventHandler(this.Control_Click);
			//			
			// AppTopLevelControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.ApplicationSlideshow);
			this.Controls.Add(this.DoublePanel);
			this.Name = "AppTopLevelControl";
			this.Size = new System.Drawing.Size(690, 586);
			this.ResumeLayout(false);

		}
		#endregion

		private void Control_Click(object sender, System.EventArgs e)
		{
			OnClick(e);
		}



		private void ApplicationSlideshow_HotSpotTouched(Velneto.RetailPlatform.Gui.WinForm.SlideShowControl sender, string arg)
		{
			if (this.TopScreenClicked != null)
			{
				this.TopScreenClicked(TopScreen.Officer.UpperApplicationLaunchMenu, TopScreen.Officer.UpperApplicationOneTimeSettings as Dictionary<string, object>);
			}
		}


		public void GetTopScreenInformation(out string menu, out Dictionary<string, object> oneTimeSettings)
		{
			menu = TopScreen.Officer.UpperApplicationLaunchMenu;
			oneTimeSettings = TopScreen.Officer.UpperApplicationOneTimeSettings as Dictionary<string, object>;
		}

		public void SetTopScreenHotSpotVisible(bool hotSpotButtonVisibleAndActive)
		{
			if (this.SlideShowController == null)
			{
				return;
			}

			if (hotSpotButtonVisibleAndActive)
			{
				this.SlideShowController.GetSetCurrentSlideNumberOfHotSpots = 1;

				// Redefine the images
				if (TopScreen.Officer.UpperAppButtonImagePath() != null)
				{
					this.SlideShowController.CurrentHotSpotImage = Image.FromFile(TopScreen.Officer.UpperAppButtonImagePath());
					this.SlideShowController.CurrentHotSpotText = MediaSupport.Instance.GetTextString(TopScreen.Officer.UpperApplicationLaunchText);
				}
				this.SlideShowController.DrawHotSpotRect = true;
				this.SlideShowController.CurrentSlideHotSpotRect = TopScreen.Officer.UpperLaunchBtnRect;
				this.SlideShowController.CurrentSlideHotSpotTextRect = TopScreen.Officer.UpperLaunchTextRect;
				this.SlideShowController.LaunchTextColor = TopScreen.Officer.UpperLaunchTextColor;
			}
			else
			{
				this.SlideShowController.GetSetCurrentSlideNumberOfHotSpots = 0;
				this.SlideShowController.DrawHotSpotRect = false;

			}
		}

		public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, string MarketingTextKey, string MarketingTextContentKey, object tag)
		{
			this.Tag = tag;
			
			if (this.ApplicationSlideshow.SlideShowController != null)
			{
				ApplicationSlideshow.StartSlideShow(this.TopLevelLocation);
                if (this.SlideShowController.NumberOfCurrentSlides > 0)
                {
                    this.Visible = true;
                    this.ApplicationSlideshow.Visible = true;
                }
                else
                {
                    this.Visible = false;
                    this.ApplicationSlideshow.Visible = false;
                }
			}
	       
			return this.Visible;
		}

		public bool ShowQuadrant(string SlideshowSequence, int SlideshowRate, string TextDatabaseKey, object tag )
		{
			this.Tag = tag;
			if (this.ApplicationSlideshow.SlideShowController != null)
			{
				ApplicationSlideshow.StartSlideShow(this.TopLevelLocation);
                if (this.SlideShowController.NumberOfCurrentSlides > 0)
                {
                    this.Visible = true;
                    this.ApplicationSlideshow.Visible = true;
                }
                else
                {
                    this.Visible = false;
                    this.ApplicationSlideshow.Visible = false;
                }
			}
			return this.Visible;
		}

		public void HideQuadrant()
		{
			this.Visible = false;

			if (this.ApplicationSlideshow.SlideShowController != null)
			{
				this.ApplicationSlideshow.StopSlideShow();
			}
		}

		public string TopLevelLocation
		{
			get
			{
				return TopScreen.Officer.UpperTopLevelLocation;
			}
		}

		#region ITransparentControl Members

		private Image _image = null;

		public Image Image
		{
			get { return _image; }
		}

		public event EventHandler ImageChanged;

		public void RefreshBackground()
		{
			if (_image != null)
				_image.Dispose();

			_image = null;
			Invalidate();
		}

		public EventHandler UnderlyingImageChangedHandler
		{
			get { return null; }
		}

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
			//      don't paint the background manually to prevent flicker
		}

		private void RaiseImageChanged()
		{
			if (ImageChanged != null)
				ImageChanged(this, null);
		}

		#endregion
			
		#region IAutomatedTestingSupport Members

		/// <summary>
		/// Unique (within the menu) identifier for this control; set by designer
		/// </summary>
		public string IdentifierForControl
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		/// <summary>
		/// When true, this control will primarily display content such as promotional images; it will not display
		/// user-specific, dynamic, or mutable content.
		/// </summary>
		/// <remarks>
		/// For example, an HTML browser can be used to display a company press release or the web page for
		/// an advertising sponsor: this control would return true in <see cref="StaticContentControl"/>.
		/// 
		/// In contrast, a control displaying the last 10 digits in a user's phone number would set 
		/// <see cref="StaticContentControl"/> to false. Such a control would display a 
		/// number that changes based on the user's input.  The control's testing data and identifier would allow a tester
		/// to select a particular "set" of input to be used during a test; in order to verify proper behavior the tester
		/// must know that the label will reflect varying content. (If instead the menu always displayed the phone number
		/// as a fixed value, the tester can hardcode the desired result and need not perform configuration of the test per set.)
		/// </remarks>
		public bool StaticContentControl
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		#endregion

		private void ApplicationSlideshow_Load(object sender, System.EventArgs e)
		{

		}
	}
}
