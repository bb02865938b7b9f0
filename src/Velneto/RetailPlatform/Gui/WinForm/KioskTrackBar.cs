/*
 * A slider whose bar and knob are graphics from MediaSupport, composed with a copy of what lies
 * behind it into one cached bitmap. Value, Minimum and Maximum keep the minimum no greater than
 * the maximum and the value between them. Each change that moves the knob or alters the graphics
 * goes through NewImage, which drops the bitmap, repaints and raises ImageChanged for transparent
 * children. KnobBounds maps the value to a knob rectangle and ValueAt maps a touch point back, so
 * drawing and touch share one geometry. Mouse down starts a drag that moves the knob on each move
 * and ends on mouse up; position text is drawn over the knob meanwhile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A touch slider drawn from graphics: the bar of BarKey and the knob of KnobKey, over what lies behind it.
	/// Dragging the knob (unless KnobLocked) sets Value between Minimum and Maximum, raises ValueModified and
	/// shows the text PositionTextNeeded gives for the position above the knob. The slider is vertical when
	/// it is taller than wide.
	/// </summary>
	[CLSCompliant(false)]
	public class KioskTrackBar : KioskUserControlBase, ITransparencyImageProvider, ITransparentControl3, ITransparentControl2, ITransparentControl, IAutomatedTestingSupport
	{
		/// <summary>
		/// Gets the text to show for a value while the knob is dragged; null or empty text shows
		/// nothing.
		/// </summary>
		public delegate string StringRequest(object sender, int position);

		public event EventHandler ImageChanged;
		/// <summary>
		/// ValueChanged follows every change of Value, including ones made in code; ValueModified
		/// follows only changes made by touch.
		/// </summary>
		public event EventHandler ValueChanged;
		public event EventHandler ValueModified;
		public event StringRequest PositionTextNeeded;

		private int _value;
		private int _minimum;
		private int _maximum = 10;
		private string _barKey;
		private string _knobKey;
		private bool _knobLocked;
		private bool _drawBarToWidth;
		private bool _positionTextBackgroundVisible;
		private bool _positionTextBorderVisible;
		private TextCategory _textFontCategory = TextCategory.FONTCAT_LABEL;
		private string _audioKey;
		private bool _staticContentControl = true;
		private string _identifierForControl;
		private Control[] _overlappedPeers;
		private Image _image;
		private Control _imageProvider;
		/// <summary>
		/// Set while a touch drag is under way; it also decides whether position text is painted.
		/// </summary>
		private bool _dragging;

		public KioskTrackBar()
			: base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				HookImageProvider(null);
				if (_image != null) _image.Dispose();
				_image = null;
			}
			base.Dispose(disposing);
		}

		#region Properties

		public int Value
		{
			get { return _value; }
			set
			{
				// Clamps first; a value equal to the current one returns with no redraw and no
				// event. With 0..10, setting 15 stores 10.
				int v = Math.Max(_minimum, Math.Min(_maximum, value));
				if (v == _value) return;
				_value = v;
				NewImage();
				if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		public int Minimum
		{
			get { return _minimum; }
			set
			{
				// The new minimum is stored before Value is set, so the clamp already uses it;
				// raising it above the maximum drags the maximum up too: with 0..10 and value 3,
				// Minimum 12 gives 12..12 and value 12.
				_minimum = value;
				if (_maximum < value) _maximum = value;
				if (_value < value) Value = value;
				NewImage();
			}
		}

		public int Maximum
		{
			get { return _maximum; }
			set
			{
				// Mirrors Minimum: a maximum below the minimum pulls the minimum down, and the
				// value follows through Value, which raises ValueChanged.
				_maximum = value;
				if (_minimum > value) _minimum = value;
				if (_value > value) Value = value;
				NewImage();
			}
		}

		public string BarKey
		{
			get { return _barKey; }
			set { _barKey = value; NewImage(); }
		}

		public string KnobKey
		{
			get { return _knobKey; }
			set { _knobKey = value; NewImage(); }
		}

		/// <summary>
		/// When set the user cannot move the knob.
		/// </summary>
		public bool KnobLocked
		{
			get { return _knobLocked; }
			set { _knobLocked = value; }
		}

		/// <summary>
		/// When set the bar graphic is stretched along the whole slider; else it is drawn at its own size, centred.
		/// </summary>
		public bool DrawBarToWidth
		{
			get { return _drawBarToWidth; }
			set { _drawBarToWidth = value; NewImage(); }
		}

		public bool PositionTextBackgroundVisible
		{
			get { return _positionTextBackgroundVisible; }
			set { _positionTextBackgroundVisible = value; }
		}

		public bool PositionTextBorderVisible
		{
			get { return _positionTextBorderVisible; }
			set { _positionTextBorderVisible = value; }
		}

		public TextCategory TextFontCategory
		{
			get { return _textFontCategory; }
			set { _textFontCategory = value; }
		}

		public string AudioKey
		{
			get { return _audioKey; }
			set { _audioKey = value; }
		}

		protected bool Vertical
		{
			// A square slider counts as horizontal.
			get { return Height > Width; }
		}

		#endregion

		#region Drawing

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image Image
		{
			get
			{
				if (_image == null) _image = ComposeImage();
				return _image;
			}
		}

		protected virtual bool KnobVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the slider's mouse events reach the handlers hooked on it.
		/// </summary>
		protected virtual bool RaiseMouseEvents
		{
			get { return true; }
		}

		private Image GetGraphic(string key)
		{
			// Looked up on every compose and every KnobBounds read; a null or empty key gives no
			// graphic.
			if (key == null || key.Length == 0) return null;
			return MediaSupport.Instance.GetBitmap(key);
		}

		/// <summary>
		/// The rectangle of the knob for the current value.
		/// </summary>
		protected Rectangle KnobBounds
		{
			get
			{
				// The knob's length along the slider is the graphic's, or the slider's thickness
				// when there is none, capped at the slider's length, and the offset is linear over
				// what remains. Horizontal 200×40 with a 40-wide knob, 0..10 at value 5: travel
				// 160, offset 80, giving (80, 0, 40, 40). The long cast keeps the product from
				// overflowing int; an empty range puts the knob at the start.
				Image knob = GetGraphic(_knobKey);
				int length = Vertical ? Height : Width;
				int thickness = Vertical ? Width : Height;
				int knobLength = knob != null ? (Vertical ? knob.Height : knob.Width) : thickness;
				knobLength = Math.Min(knobLength, length);
				int range = _maximum - _minimum;
				int travel = length - knobLength;
				int offset = range <= 0 ? 0 : (int)((long)(_value - _minimum) * travel / range);
				return Vertical ? new Rectangle(0, offset, thickness, knobLength) : new Rectangle(offset, 0, knobLength, thickness);
			}
		}

		private Image ComposeImage()
		{
			Image image = GuiUtils.GetBackground(this, true);
			using (Graphics g = Graphics.FromImage(image))
			{
				Image bar = GetGraphic(_barKey);
				if (bar != null)
				{
					// The bar is stretched over the whole control, or drawn at its own size and
					// centred.
					if (_drawBarToWidth)
					{
						g.DrawImage(bar, new Rectangle(0, 0, Width, Height));
					}
					else
					{
						g.DrawImage(bar, (Width - bar.Width) / 2, (Height - bar.Height) / 2, bar.Width, bar.Height);
					}
				}
				Image knob = GetGraphic(_knobKey);
				// The knob is drawn at its own size, centred in KnobBounds, and only when a knob
				// graphic exists and KnobVisible allows it.
				if (knob != null && KnobVisible)
				{
					Rectangle r = KnobBounds;
					g.DrawImage(knob, r.X + (r.Width - knob.Width) / 2, r.Y + (r.Height - knob.Height) / 2, knob.Width, knob.Height);
				}
			}
			return image;
		}

		private void NewImage()
		{
			if (_image != null) _image.Dispose();
			_image = null;
			Invalidate();
			if (ImageChanged != null) ImageChanged(this, EventArgs.Empty);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Image image = Image;
			e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			// The handler is asked for the text on each paint during a drag.
			if (_dragging && PositionTextNeeded != null)
			{
				DrawPositionText(e.Graphics, PositionTextNeeded(this, _value));
			}
			base.OnPaint(e);
		}

		private void DrawPositionText(Graphics g, string text)
		{
			if (text == null || text.Length == 0) return;
			Font font = null;
			// Any exception or a null font falls back to the control's own Font.
			try { font = MediaSupport.Instance.GetFontForCategory(_textFontCategory); }
			catch (Exception) { font = null; }
			if (font == null) font = Font;
			SizeF size = g.MeasureString(text, font);
			Rectangle knob = KnobBounds;
			// The text rectangle is centred on the knob, so it covers the knob while it is shown.
			RectangleF r = new RectangleF(knob.X + (knob.Width - size.Width) / 2, knob.Y + (knob.Height - size.Height) / 2, size.Width, size.Height);
			if (_positionTextBackgroundVisible)
			{
				// Semi-transparent black with alpha 200.
				using (Brush back = new SolidBrush(Color.FromArgb(200, Color.Black))) g.FillRectangle(back, r);
			}
			if (_positionTextBorderVisible)
			{
				g.DrawRectangle(Pens.White, r.X, r.Y, r.Width, r.Height);
			}
			using (Brush brush = new SolidBrush(ForeColor)) g.DrawString(text, font, brush, r.Location);
		}

		#endregion

		#region Touch

		private int ValueAt(Point p)
		{
			Rectangle knob = KnobBounds;
			// Inverse of KnobBounds, with the knob centred under the touch point: 200 wide with a
			// 40-wide knob gives 160 of travel; a touch at x=100 gives pos 80 and, for 0..10,
			// value round(80·10/160) = 5; a touch at x=10 clamps to 0 and gives the minimum. Zero
			// or negative travel gives the minimum.
			int length = Vertical ? Height - knob.Height : Width - knob.Width;
			int pos = (Vertical ? p.Y - knob.Height / 2 : p.X - knob.Width / 2);
			if (length <= 0) return _minimum;
			pos = Math.Max(0, Math.Min(length, pos));
			return _minimum + (int)Math.Round((double)pos * (_maximum - _minimum) / length);
		}

		private void MoveKnobTo(Point p)
		{
			int old = _value;
			Value = ValueAt(p);
			// Value raises ValueChanged first; ValueModified follows only if the touch actually
			// changed the value.
			if (_value != old && ValueModified != null) ValueModified(this, EventArgs.Empty);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// When RaiseMouseEvents is false the base is skipped, so mouse handlers hooked on the
			// slider are not called, yet dragging still works; the same holds for move and up.
			if (RaiseMouseEvents) base.OnMouseDown(e);
			// A locked knob or a disabled slider starts no drag.
			if (_knobLocked || !Enabled) return;
			_dragging = true;
			if (_audioKey != null && _audioKey.Length > 0)
			{
				// The sound plays on each press, even when the value does not change.
				MediaSupport.Instance.PlayAudio(_audioKey, AudioCategory.gui);
			}
			// The knob jumps to the touch point; Invalidate follows so the position text appears
			// even when the value stays the same.
			MoveKnobTo(e.Location);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (RaiseMouseEvents) base.OnMouseMove(e);
			if (_dragging) MoveKnobTo(e.Location);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (RaiseMouseEvents) base.OnMouseUp(e);
			if (!_dragging) return;
			_dragging = false;
			// The release point is applied once more, then the repaint removes the position text
			// now that dragging is off.
			MoveKnobTo(e.Location);
			Invalidate();
		}

		#endregion

		#region Transparency

		public void RefreshBackground()
		{
			NewImage();
		}

		public void RenderIfNecessary()
		{
			if (_image == null) _image = ComposeImage();
		}

		public EventHandler UnderlyingImageChangedHandler
		{
			get { return new EventHandler(imageProvider_ImageChanged); }
		}

		private void imageProvider_ImageChanged(object sender, EventArgs e)
		{
			RefreshBackground();
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control[] OverlappedPeers
		{
			get { return _overlappedPeers; }
			set { _overlappedPeers = value; }
		}

		private void HookImageProvider(Control parent)
		{
			ITransparencyImageProvider old = _imageProvider as ITransparencyImageProvider;
			if (old != null) old.ImageChanged -= new EventHandler(imageProvider_ImageChanged);
			_imageProvider = parent;
			ITransparencyImageProvider provider = parent as ITransparencyImageProvider;
			if (provider != null) provider.ImageChanged += new EventHandler(imageProvider_ImageChanged);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			HookImageProvider(Parent);
			base.OnParentChanged(e);
			// Rebuilt after the base handler, so the new parent's background is used; this also
			// raises ImageChanged.
			NewImage();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The size changes both the background and the knob geometry, and may switch Vertical.
			NewImage();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			NewImage();
		}

		#endregion

		#region IAutomatedTestingSupport

		/// <summary>
		/// These declarations hide the base class's members of the same name; here
		/// StaticContentControl defaults to true.
		/// </summary>
		public bool StaticContentControl
		{
			get { return _staticContentControl; }
			set { _staticContentControl = value; }
		}

		public string IdentifierForControl
		{
			get { return _identifierForControl; }
			set { _identifierForControl = value; }
		}

		#endregion
	}
}
