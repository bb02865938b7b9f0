using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A label that draws its text over the image of what lies behind it (its parent's background).
	/// Its text is the text MediaSupport gives for its key (TextDatabaseKey, else DatabaseKey), or its own
	/// Text when it has no key or its Text was set after the key.
	/// </summary>
	[CLSCompliant(false)]
	public class TransparentLabel : Label, ITransparentControl3, ITransparentControl2, ITransparentControl, ITextProperties, IAutomatedTestingSupport
	{
		private Image _background;
		private Control _imageProvider;

		private string _dbKey = "";
		private bool _textAlignLocked = false;
		private string _textDatabaseKey;
		private string _textLangLoaded;
		private string _textLoaded;
		private Font _textFont;
		private int _textOpacity = 255;
		private TextCategory _textFontCategory = TextCategory.FONTCAT_LABEL;
		private StringTrimming _textTrimming = StringTrimming.Word;
		private bool _textUseParentText = false;
		private int _textMargin = 0;
		private string _textColorKey = null;
		private bool _staticContentControl = true;
		private string _identifierForControl = null;
		private Control[] _overlappedPeers;
		private bool _textSetLast;

		public TransparentLabel()
			: base()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				HookImageProvider(null);
				DisposeImage(ref _background);
				if (_textFont != null) { _textFont.Dispose(); }
				_textFont = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disposes and nulls an image passed in by reference.
		/// </summary>
		protected void DisposeImage(ref Image img)
		{
			if (img != null)
			{
				try
				{
					img.Dispose();
				}
				catch { }
				finally
				{
					img = null;
				}
			}
		}

		/// <summary>
		/// The key of the label's text (used when TextDatabaseKey is empty).
		/// </summary>
		public string DatabaseKey
		{
			get { return _dbKey; }
			set
			{
				_dbKey = value;
				if (!string.IsNullOrEmpty(value)) _textSetLast = false;
				TextLoaded = null;
				Invalidate();
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				_textSetLast = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Whether Text was set after the text key, so that it is shown instead of the key's text.
		/// </summary>
		internal bool TextSetLast
		{
			get { return _textSetLast; }
		}

		#region Painting

		/// <summary>
		/// Returns the label's background: what lies behind it, with its own back colour when
		/// showBackground is set.
		/// </summary>
		protected virtual Image GetTransparentLabelBackground(bool showBackground)
		{
			return GuiUtils.GetBackground(this, showBackground);
		}

		/// <summary>
		/// Draws the label's text onto the graphics; parent is the control whose Text is used
		/// when TextUseParentText is set (the label itself).
		/// </summary>
		protected virtual void DrawTransparentLabelText(Graphics g, Control parent)
		{
			GuiUtils.DrawText(g, parent);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// the background is drawn in OnPaint from the captured image
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (_background == null)
			{
				_background = GetTransparentLabelBackground(true);
			}
			if (_background != null)
			{
				e.Graphics.DrawImage(_background, 0, 0, _background.Width, _background.Height);
			}
			DrawTransparentLabelText(e.Graphics, this);
		}

		public void RefreshBackground()
		{
			DisposeImage(ref _background);
			Invalidate();
		}

		public void RenderIfNecessary()
		{
			if (_background == null)
			{
				_background = GetTransparentLabelBackground(true);
			}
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
			DisposeImage(ref _background);
			base.OnParentChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			DisposeImage(ref _background);
			base.OnResize(e);
			Invalidate();
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			DisposeImage(ref _background);
			base.OnLocationChanged(e);
			Invalidate();
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			DisposeImage(ref _background);
			base.OnBackColorChanged(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		#endregion

		#region Text implementation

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

		public string TextDatabaseKey
		{
			get { return _textDatabaseKey; }
			set
			{
				_textDatabaseKey = value;
				if (!string.IsNullOrEmpty(value)) _textSetLast = false;
				TextLoaded = null;
				Invalidate();
			}
		}

		public TextCategory TextFontCategory
		{
			get { return _textFontCategory; }
			set
			{
				_textFontCategory = value;
				GuiUtils.LoadTextFont(this);
				Invalidate();
			}
		}

		public TextCategory FontCategory
		{
			get { return TextFontCategory; }
			set { TextFontCategory = value; }
		}

		public int TextOpacity
		{
			get { return _textOpacity; }
			set
			{
				_textOpacity = value;
				Invalidate();
			}
		}

		public StringTrimming TextTrimming
		{
			get { return _textTrimming; }
			set
			{
				_textTrimming = value;
				Invalidate();
			}
		}

		public StringTrimming Trimming
		{
			get { return TextTrimming; }
			set { TextTrimming = value; }
		}

		public bool TextUseParentText
		{
			get { return _textUseParentText; }
			set
			{
				_textUseParentText = value;
				Invalidate();
			}
		}

		public int TextMargin
		{
			get { return _textMargin; }
			set
			{
				_textMargin = value;
				Invalidate();
			}
		}

		public bool TextAlignLocked
		{
			get { return _textAlignLocked; }
			set
			{
				_textAlignLocked = value;
				Invalidate();
			}
		}

		public string TextColorKey
		{
			get { return _textColorKey; }
			set
			{
				_textColorKey = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLangLoaded
		{
			get { return _textLangLoaded; }
			set { _textLangLoaded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TextLoaded
		{
			get { return _textLoaded; }
			set { _textLoaded = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font TextFont
		{
			get { return _textFont; }
			set { _textFont = value; }
		}

		#endregion
	}
}
