/*
 * Shows one quadrant of a main screen: an application label, marketing text and a slideshow whose
 * content keys ShowQuadrant supplies, plus an image box and a button kept hidden. Clicks on any
 * child are re-raised as this control's own Click. Painting draws a background image captured on
 * the first paint and announced through ImageChanged. RefreshBackground discards it so the next
 * paint captures it again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
	/// <summary>
	/// Summary description for QuadrantControl.
	/// </summary>
	internal class DoubleScreenQuadrantControlXL : UserControl, ITransparentControl, ITransparencyImageProvider, IScreenQuadControlXL, IAutomatedTestingSupport
	{
		private ZALSALIOAppSlideshowController SlideShowController;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private TransparentLabel ApplicationLabel;
		private ImageBox ProductGraphic;
		private TransparentLabel MarketingText;
		private SlideShowControl ApplicationSlideshow;
		private ImageButton ApplicationButton;

		public DoubleScreenQuadrantControlXL()
		{
			SlideShowController = new ZALSALIOAppSlideshowController();

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Assigned after InitializeComponent, which sets the slideshow's controller to null.
			ApplicationSlideshow.SlideShowController = SlideShowController;
			ApplicationSlideshow.UseCapturedBackground = true;

			//We never want the button to show up, it is used for graphic positioning and assigning events
			ApplicationButton.Hide();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// Hiding only clears Visible, so the cached background and the graphic are
				// released separately below.
				HideQuadrant();

				if(null != _image)
				{
					_image.Dispose();
					_image = null;
				}

				if (null != ProductGraphic)
				{
					ProductGraphic.Dispose();
					ProductGraphic = null;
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
            this.ApplicationLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MarketingText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ApplicationSlideshow = new Velneto.RetailPlatform.Gui.WinForm.SlideShowControl();
            this.ProductGraphic = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ApplicationButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // ApplicationLabel
            // 
            this.ApplicationLabel.DatabaseKey = null;
            this.ApplicationLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.ApplicationLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SMALL;
            this.ApplicationLabel.ForeColor = System.Drawing.Color.White;
            this.ApplicationLabel.Location = new System.Drawing.Point(689, 314);
            this.ApplicationLabel.Name = "ApplicationLabel";
            this.ApplicationLabel.Size = new System.Drawing.Size(488, 65);
            this.ApplicationLabel.TabIndex = 0;
            this.ApplicationLabel.Text = "ApplicationLabel";
            this.ApplicationLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ApplicationLabel.TextAlignLocked = false;
            this.ApplicationLabel.TextColorKey = "MainMenu.NUpText";
            this.ApplicationLabel.TextDatabaseKey = null;
            this.ApplicationLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SMALL;
            this.ApplicationLabel.TextMargin = 0;
            this.ApplicationLabel.TextOpacity = ((byte)(255));
            this.ApplicationLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.TextUseParentText = true;
            this.ApplicationLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationLabel.Click += new System.EventHandler(this.Control_Click);
            // 
            // MarketingText
            // 
            this.MarketingText.DatabaseKey = null;
            this.MarketingText.Font = new System.Drawing.Font("Arial", 10F);
            this.MarketingText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SMALL;
            this.MarketingText.ForeColor = System.Drawing.Color.White;
            this.MarketingText.Location = new System.Drawing.Point(54, 61);
            this.MarketingText.Name = "MarketingText";
            this.MarketingText.Size = new System.Drawing.Size(400, 152);
            this.MarketingText.TabIndex = 0;
            this.MarketingText.Text = "MarketingText";
            this.MarketingText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.MarketingText.TextAlignLocked = false;
            this.MarketingText.TextColorKey = "MainMenu.NUpText";
            this.MarketingText.TextDatabaseKey = null;
            this.MarketingText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SMALL;
            this.MarketingText.TextMargin = 0;
            this.MarketingText.TextOpacity = ((byte)(255));
            this.MarketingText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.TextUseParentText = true;
            this.MarketingText.Trimming = System.Drawing.StringTrimming.Word;
            this.MarketingText.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationButton
            // 
            this.ApplicationButton.StaticContentControl = false;
            this.ApplicationButton.IdentifierForControl = "imageButton1";
            this.ApplicationButton.DatabaseKey = "TabbedTopScreen.BrowseButton";
            this.ApplicationButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SMALL;
            this.ApplicationButton.Hilighted = false;
            this.ApplicationButton.Location = new System.Drawing.Point(720, 217);
            this.ApplicationButton.Name = "ApplicationButton";
            this.ApplicationButton.Size = new System.Drawing.Size(66, 66);
            this.ApplicationButton.TabIndex = 2;
            this.ApplicationButton.Text = "imageButton1";
            this.ApplicationButton.TextAlignLocked = false;
            this.ApplicationButton.TextColorKey = null;
            this.ApplicationButton.TextDatabaseKey = null;
            this.ApplicationButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NUMERIC_BUTTON;
            this.ApplicationButton.TextMargin = 0;
            this.ApplicationButton.TextOpacity = ((byte)(255));
            this.ApplicationButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.TextUseParentText = false;
            this.ApplicationButton.Trimming = System.Drawing.StringTrimming.Word;
            this.ApplicationButton.Click += new System.EventHandler(this.Control_Click);
            // 
            // ApplicationSlideshow
            // 
            this.ApplicationSlideshow.BackColor = System.Drawing.Color.White;
            this.ApplicationSlideshow.Location = new System.Drawing.Point(689, 18);
            this.ApplicationSlideshow.Name = "ApplicationSlideshow";
            this.ApplicationSlideshow.Size = new System.Drawing.Size(488, 294);
            this.ApplicationSlideshow.SlideShowController = null;
            this.ApplicationSlideshow.TabIndex = 3;
            this.ApplicationSlideshow.Click += new System.EventHandler(this.Control_Click);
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
            this.Controls.Add(this.ApplicationButton);
            this.Controls.Add(this.ProductGraphic);
            this.Controls.Add(this.ApplicationLabel);
            this.Controls.Add(this.ApplicationSlideshow);
            this.Controls.Add(this.MarketingText);
            this.Name = "DoubleScreenQuadrantControl";
            this.Size = new System.Drawing.Size(1227, 379);
            this.ResumeLayout(false);

		}
		#endregion

		public virtual bool ShowQuadrant(string text, string button, string animation, string mText, string mTextDetail)
		{
			this.Visible = true;

			// Sets up Application Name Text
			ApplicationLabel.DatabaseKey = text;

			// Sets up Button/Icon Name Text
			ProductGraphic.Name = button;
            // IdentifierForControl reads this same Name, so the testing identifier follows the
            // button key.
            ProductGraphic.DatabaseKey = button;

			// Important for access with Automated Testing Tool
            Tag = button;

			// Sets up Application Slideshow
			MarketingText.DatabaseKey = mText;

			SlideShowController.SlideShowRate = 3;
			ApplicationSlideshow.StartSlideShow(animation);

			// The graphic is hidden on every call, after its keys are set, and the method always
			// returns true.
			ProductGraphic.Visible = false;
			return true;
		}


		public virtual void HideQuadrant()
		{
			Visible = false;
		}
		
		/// <summary>
		/// InitializeComponent attaches this handler to every child, so a click anywhere in the
		/// quadrant reaches Click subscribers.
		/// </summary>
		private void Control_Click(object sender, EventArgs e)
		{
			// this control is only a container the real control is the 
			// button => just attach the click event down to the button
			OnClick(e);
		}

		#region ITransparent Members
		private Image _image = null;
		public Image Image
		{
			get
			{
				return _image;
			}
		}

		public event EventHandler ImageChanged;

		/// <summary>
		/// Nulling the cache makes OnPaint capture the background again, and Invalidate forces that
		/// paint.
		/// </summary>
		public void RefreshBackground()
		{
			if (_image != null)
				_image.Dispose();
			_image = null;
			this.Invalidate();
		}

		// not implemented 
		public EventHandler UnderlyingImageChangedHandler
		{ 
			get { return null; }
		}

		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_image == null)
			{
				// ImageChanged is raised after each capture, even when the capture returns null,
				// in which case every later paint retries and raises it again.
				_image = GuiUtils.GetBackground(this, true);
				RaiseImageChanged();
			}
			if (_image != null)
			{
				e.Graphics.DrawImage(_image, 0, 0, _image.Size.Width, _image.Size.Height);
			}
		}

		/// <summary>
		/// Left empty so the default background is not drawn, since OnPaint covers the control with
		/// the captured image.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		private void RaiseImageChanged()
		{
			if (ImageChanged != null)
				ImageChanged(this, null);
		}

		#region IAutomatedTestingSupport Members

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

		public bool StaticContentControl
		{
			get
			{
				// Always true, and the setter ignores its value.
				return true;
			}
			set
			{
				
			}
		}

		#endregion
	}
}
