/*
 * Shows an image in a WinForms control, scaled to fit a remembered base size while keeping its
 * aspect ratio. Named horizontal and vertical guidelines, an optional highlight border and an
 * optional region-of-interest rectangle are painted over it. Setting Image scales the picture, or
 * renders an error bitmap for null, then resizes the control and re-centres it on its base bounds,
 * locking those bounds so the resize is not recorded as a new base. Each paint composes the image
 * and overlays into a reusable bitmap sized by SetSizeBasedOnImage, then stretches it onto the
 * control. Holding the mouse down for a second raises PressHold instead of the normal mouse-up
 * handling.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// This control class is a lot simpler than the implementation in the RangerProNet/UI code.
	/// It simply takes an Image object, and draws it at Mode(width), while always honoring the
	/// height:width aspect ratio of the original image.
	/// </summary>
	[CLSCompliant(false)]
	public class GuidelineImageViewer : UserControl
	{
		/// <summary>
		/// Positions are keyed by guideline name and stored as fractions of the control height
		/// (horizontal) or width (vertical), so 0.5 is the middle.
		/// </summary>
		private Hashtable _horzGuidelines = new Hashtable();
		private Hashtable _vertGuidelines = new Hashtable();
		private System.ComponentModel.Container components;

		private Image _image;
		private Image _composed;
		/// <summary>
		/// These are the bounds an image is fitted into and centred on; they follow size and
		/// location changes only while _sizeLocked is false.
		/// </summary>
		protected Size _baseSize;
		protected Point _baseLocation;
		/// <summary>
		/// The Image setter sets this and only UnlockSize clears it.
		/// </summary>
		private bool _sizeLocked;

		public Pen _hilightPen;
		private float _hilightWidth;
		private Color _hilightColor = Color.Red;
		public Pen _activeGuidelinePen;
		private float _guidelineWidth;
		private Color _activeGuidelineColor = Color.Yellow;
		public Pen _nonActiveGuidelinePen;
		private Color _nonActiveGuidelineColor = Color.Gray;

		private Timer _holdTimer = new Timer();
        private bool _raisedHold = false;
        public event EventHandler PressHold;

		private bool _hilighted = false;
		private bool _showRoi = false;

		/// <summary>
		/// Uses the same fractional units as the guidelines; the default covers the whole control.
		/// </summary>
		private RectangleF _roi = new RectangleF(0f, 0f, 1f, 1f);

		public event EventHandler ClickEvent;

		public void SetHorzGuideline(string name, float position)
		{
			// Setting an existing name moves that guideline instead of adding a second one.
			_horzGuidelines[name] = position;
			Invalidate();
		}

		public float GetHorzGuideline(string name)
		{
			// An unknown name returns 0, which cannot be told apart from a guideline at the top or
			// left edge.
			if (_horzGuidelines.Contains(name))
			{
				return (float)_horzGuidelines[name];
			}

			return 0;
		}

		public float GetVertGuideline(string name)
		{
			if (_vertGuidelines.Contains(name))
			{
				return (float)_vertGuidelines[name];
			}

			return 0;
		}

		public void SetVertGuideline(string name, float position)
		{
			_vertGuidelines[name] = position;
			Invalidate();
		}

		public void DeleteHorzGuideline(string name)
		{
			_horzGuidelines.Remove(name);
			Invalidate();
		}

		public void DeleteVertGuideline(string name)
		{
			_vertGuidelines.Remove(name);
			Invalidate();
		}

        /// <summary>
        /// The guideline whose name equals this value is drawn with the active pen; names that
        /// match no guideline simply leave every line in the non-active colour.
        /// </summary>
        private string _activeGuideline = "foo";
		public string ActiveGuideline
		{

			set 
			{
				_activeGuideline = value;
				this.Invalidate();
			}
		}

		public void DrawGuidelines(Graphics g)
		{
			foreach (object name in _horzGuidelines.Keys)
			{
				string key = (string)name;

				float f = (float)_horzGuidelines[key];
				// For example, Height 82 and f 0.5 give y 41; the cast truncates toward zero.
				int yPosition = (int)(Height * f);

				if (key.Equals(_activeGuideline))
				{
					g.DrawLine(_activeGuidelinePen, 0, yPosition, Width-1, yPosition);
				}
				else
				{
					g.DrawLine(_nonActiveGuidelinePen, 0, yPosition, Width-1, yPosition);
				}
			}

			foreach (object name in _vertGuidelines.Keys)
			{
				string key = (string)name;

				float f = (float)_vertGuidelines[key];
				int xPosition = (int)(Width * f);

				if (key.Equals(_activeGuideline))
				{
					g.DrawLine(_activeGuidelinePen, xPosition, 0, xPosition, Height-1);
				}
				else
				{
					g.DrawLine(_nonActiveGuidelinePen, xPosition, 0, xPosition, Height-1);
				}
			}

			if (_showRoi)
			{
				// Scaling by Width-1 and Height-1 makes a full 0..1 region end on the last pixel
				// row and column, so its border stays visible.
				g.DrawRectangle(_hilightPen, _roi.X * (Width - 1), _roi.Y * (Height - 1), _roi.Width * (Width - 1), _roi.Height * (Height - 1));
			}
		}


		public GuidelineImageViewer ()
		{
			InitializeComponent();


			// By this point InitializeComponent has set the designer size, so it becomes the first
			// base size.
			_baseSize = this.Size;
			_baseLocation = this.Location;


			_hilightWidth = 3.0F;
			_hilightPen = new Pen(new SolidBrush(_hilightColor), _hilightWidth);

			_guidelineWidth = 2.0F;
			_activeGuidelinePen = new Pen(new SolidBrush(_activeGuidelineColor), _guidelineWidth);
			_nonActiveGuidelinePen = new Pen(new SolidBrush(_nonActiveGuidelineColor), _guidelineWidth);

		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public virtual Image Image
		{
			get 
			{
				return InternalImage;	
			}
			set 
			{
				Image newImage = value;
				// if the new image is null, we need to render an error image:
				if (newImage == null)
				{
					// Restoring the base bounds first makes the error bitmap come out at the base
					// size, so the check below takes it without scaling.
					ResetToBaseBounds();
					newImage = RenderErrorImage();
				}
				// if the new image has the same size as this control, then we'll take it "as-is",
				// otherwise, we'll make a scaled copy of it
				_sizeLocked = true;
				// The check is against the current control size. An image adopted as-is is owned
				// by the control from then on and is disposed when it is replaced; a scaled copy
				// leaves the caller's image untouched.
				if (newImage.Size.Equals(Size))
				{
					InternalImage = newImage;
				}
				else
				{
					InternalImage = GetScaledImage(newImage);
				}

				SetSizeBasedOnImage();
			}
		}

		protected Image InternalImage
		{
			get 
			{
				return _image;
			}
			set 
			{
				// Replacing the image disposes the previous one, so callers must not keep using an
				// image they handed over unscaled.
				if (_image != null)
				{
					_image.Dispose();
					_image = null;	
				}
				_image = value;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			if (!_sizeLocked)
			{
				_baseSize = Size;
			}
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged (e);
			if (!_sizeLocked)
			{
				_baseLocation = Location;
			}			
		}


        private Image ComposeFinalImage()
        {
            if(InternalImage == null)
            {
                return null;
            }
			// _composed is created in SetSizeBasedOnImage with the image's size, so drawing the
			// image at the origin covers the previous frame before the overlays are added.
			using(Graphics g = Graphics.FromImage(_composed))
			{
				g.DrawImage(InternalImage, 0, 0);

				if(_hilighted)
				{
					g.DrawRectangle(_hilightPen, 0, 0, Size.Width-1, Size.Height-1);
				}

				DrawGuidelines(g);	
			}

			return _composed;
        }

		protected override void OnPaint(PaintEventArgs e)
		{
			Image image = ComposeFinalImage();			
			if(image != null)
			{
				e.Graphics.DrawImage(image, 0, 0, Size.Width, Size.Height);
			}
			else
			{
				// Without an image the whole control is filled white.
				Brush whiteBrush = new SolidBrush(Color.White);

				e.Graphics.FillRectangle(whiteBrush, 0,0,this.Size.Width, this.Size.Height);
				whiteBrush.Dispose();
			}
		}

		/// <summary>
		/// Background painting is skipped because OnPaint already covers the full client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent) {}

		public void RotateRight()
		{
			RotateFlip(RotateFlipType.Rotate90FlipNone);
		}

		public void RotateLeft()
		{
			RotateFlip(RotateFlipType.Rotate270FlipNone);
		}

		public void Rotate180()
		{
			RotateFlip(RotateFlipType.Rotate180FlipNone);
		}

		public virtual void RotateFlip(RotateFlipType whichWay)
		{
			if (InternalImage == null)
			{
				return;
			}

			// A 90-degree turn swaps width and height in place, so the size, composed buffer and
			// centring have to be rebuilt afterwards.
			InternalImage.RotateFlip(whichWay);
			SetSizeBasedOnImage();
		}

		protected virtual void SetSizeBasedOnImage()
		{
			if (InternalImage == null)
			{
				return;
			}

			// need to reset the size of this control:
			Size = new Size(InternalImage.Width, InternalImage.Height);
			if (_composed != null)
			{
				_composed.Dispose();
			}

			// The composed buffer is rebuilt to the new size every time, with the old one disposed
			// first.
			_composed = new Bitmap(Width, Height);

			// The image is centred on the base rectangle. For example, a base at (10,20) of 90x82
			// with a 90x60 image gives x = 10+45-45 = 10 and y = 20+41-30 = 31.
			int newX = _baseLocation.X + (_baseSize.Width / 2) - (InternalImage.Width / 2);
			int newY = _baseLocation.Y + (_baseSize.Height / 2) - (InternalImage.Height / 2);

			Location = new Point(newX, newY);
		}

		private void ResetToBaseBounds()
		{	
			bool dynamicResize = true;
			if (dynamicResize)
			{
				// Hiding the control while it is resized and moved keeps the in-between bounds
				// from showing.
				Visible = false;
			}

			Size = _baseSize;
			Location = _baseLocation;

			if (dynamicResize)
			{
				Visible = true;
			}
		}

		private Image RenderErrorImage()
		{
			// The bitmap uses the current control size, which ResetToBaseBounds has just restored;
			// white text is centred on it.
			Image errorImage = new Bitmap(Width, Height);

			string message = "Cannot display image";

			Graphics errorGraphics = Graphics.FromImage(errorImage);
			StringFormat fmt = (StringFormat)StringFormat.GenericTypographic.Clone();

			fmt.Alignment = StringAlignment.Center;
			fmt.LineAlignment = StringAlignment.Center;


			Brush b = new SolidBrush(Color.White);
			GraphicsUnit gu = GraphicsUnit.Pixel;

			errorGraphics.DrawString(message, Font, b, errorImage.GetBounds(ref gu), fmt);
			b.Dispose();
			errorGraphics.Dispose();
			fmt.Dispose();

			return errorImage;
		}

		

		
		#region Scaling
		protected virtual Image GetScaledImage(Image source)
		{
			//scale
			int height = source.Height;
			int width = source.Width;
			
			// For example, a 400x200 source (0.5) with a 90x82 base (about 0.91) takes the else
			// branch and becomes 90 wide and 200*90/400 = 45 high.
			float LocalAspect = ((float)height)/((float)width);
			float MainWindowAspect = ((float)_baseSize.Height)/((float)_baseSize.Width);
			int CaptureHeight, CaptureWidth;
			if ( LocalAspect > MainWindowAspect )
			{
				CaptureHeight = _baseSize.Height;
				CaptureWidth = width * _baseSize.Height / height;
			}
			else
			{
				CaptureWidth = _baseSize.Width;
				CaptureHeight = height * _baseSize.Width / width;
			}

			// Integer division can round a very thin image down to zero pixels; the null then
			// stored leaves SetSizeBasedOnImage doing nothing.
			if (CaptureWidth == 0 || CaptureHeight == 0)
			{
				return null;
			}

			Image scaledImage = new Bitmap(CaptureWidth, CaptureHeight);
			Graphics newGraphics = Graphics.FromImage(scaledImage);

			newGraphics.DrawImage(source, new Rectangle(0, 0, CaptureWidth, CaptureHeight), 0, 0, width, height, GraphicsUnit.Pixel);						

			newGraphics.Dispose();

			return scaledImage;
		}
		#endregion


		#region Component Designer generated code
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				this.Click -= new System.EventHandler(this.ImageViewer_Click);
				// Assigning null goes through the InternalImage setter, which disposes the held
				// image.
				InternalImage = null;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.SteelBlue;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "ImaViewer";
			this.Size = new System.Drawing.Size(90, 82);
			this.Click += new System.EventHandler(this.ImageViewer_Click);
		}
		#endregion

		protected virtual void ImageViewer_Click(object sender, EventArgs e) 
		{
			if (ClickEvent != null)
			{
				ClickEvent(this, e);
			}
		}

		public void UnlockSize()
		{
			// After this, the next size and location changes become the new base bounds.
			_sizeLocked = false;
		}

		#region PressHold handling code

		protected override void OnMouseDown(MouseEventArgs e)
		{
			int pressHoldInterval = 1000;
			_holdTimer.Interval = pressHoldInterval;
			// Removing before adding keeps repeated mouse-downs from attaching the tick handler
			// more than once.
			_holdTimer.Tick -= new EventHandler(_holdTimer_Tick);
			_holdTimer.Tick += new EventHandler(_holdTimer_Tick);
			_holdTimer.Start();
            this._raisedHold = false;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_holdTimer.Stop();
			_holdTimer.Tick -= new EventHandler(_holdTimer_Tick);

            // If the press-hold already fired, the base mouse-up is skipped, so MouseUp
            // subscribers do not see the release that ended it.
            if (!this._raisedHold)
            {
                base.OnMouseUp(e);
            }            
		}

		private void _holdTimer_Tick(object sender, EventArgs e)
		{
            // The flag is set before the event is raised so the following mouse-up knows the hold
            // was reported; PressHold receives null event arguments.
            _raisedHold = true;
			_holdTimer.Stop();
			_holdTimer.Tick -= new EventHandler(_holdTimer_Tick);

			if (PressHold != null)
			{
				PressHold(this, null);
			}
		}

		public bool Hilighted
		{
			get 
			{
				return _hilighted;
			}
			set 
			{
				_hilighted = value;
				this.Invalidate();
			}
		}

		public Color HilightColor
		{
			get 
			{
				return _hilightColor;
			}

			set 
			{
				_hilightColor = value;
				// The pen is recreated with the stored width rather than changed, and the old pen
				// is disposed; the two guideline colours below work the same way.
				_hilightPen.Dispose();
				_hilightPen = new Pen(new SolidBrush(_hilightColor), _hilightWidth);

				this.Invalidate();
			}
		}

		public Color ActiveGuidelineColor
		{
			get 
			{
				return _activeGuidelineColor;
			}

			set 
			{
				_activeGuidelineColor = value;
				_activeGuidelinePen.Dispose();
				_activeGuidelinePen = new Pen(new SolidBrush(_activeGuidelineColor), _guidelineWidth);

				this.Invalidate();
			}
		}

		public Color NonActiveGuidelineColor
		{
			get 
			{
				return _nonActiveGuidelineColor;
			}

			set 
			{
				_nonActiveGuidelineColor = value;
				_nonActiveGuidelinePen.Dispose();
				_nonActiveGuidelinePen = new Pen(new SolidBrush(_nonActiveGuidelineColor), _guidelineWidth);

				this.Invalidate();
			}
		}

		public RectangleF Roi
		{
			get
			{
				return _roi;
			}

			set
			{
				_roi = value;
				this.Invalidate();
			}
		}

		public bool ShowRoi
		{
			get
			{
				return _showRoi;
			}

			set 
			{
				_showRoi = value;
				this.Invalidate();
			}
		}
		#endregion
	}
}
