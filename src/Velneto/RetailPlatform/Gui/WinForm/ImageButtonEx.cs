/*
 * A subclass that, by default, rebuilds each state image as a button-sized bitmap cut from the
 * source graphic in three vertical strips. The left and right thirds keep their width and the
 * middle third stretches to fill the rest. These stretched copies belong to the control, so they
 * are disposed on reload and on dispose and rebuilt when the size changes. It also shrinks the
 * render text until it fits inside the margins with no word wider than the fitted text. With
 * StrecthGraphicsToFit off, image handling defers to ImageButton.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	[CLSCompliant(false)]
	public class ImageButtonEx : ImageButton
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Passed as the gdiCharSet argument when a smaller font is built.
		/// </summary>
		private const byte DEFAULT_CHARSET = 1;
		private bool _stretchGraphics = true;
		/// <summary>
		/// Holds four margins, not a rectangle: X is left, Y is top, Width is right and Height is
		/// bottom.
		/// </summary>
		private Rectangle _textMargins = new Rectangle(0, 0, 0, 0);

		private bool _shrinkTextToFit = true;

		public ImageButtonEx()
			: base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// Only stretched images are disposed; unstretched slots hold images returned
				// directly by MediaSupport.
				if (_stretchGraphics)
				{
					DisposeImage(ref m_UpImage);
					DisposeImage(ref m_DownImage);
					DisposeImage(ref m_DisabledImage);
					DisposeImage(ref m_HilightedImage);
				}
			}
			base.Dispose(disposing);
		}

		public override void LoadGraphicsForKey(string key)
		{
			if (!_stretchGraphics)
			{
				base.LoadGraphicsForKey(key);
				return;
			}

			// Disposed, not just nulled as in the base, because stretched images are private
			// copies.
			DisposeImage(ref m_UpImage);
			DisposeImage(ref m_DownImage);
			DisposeImage(ref m_DisabledImage);
			DisposeImage(ref m_HilightedImage);
			_langLoaded = "";
			if (key == null || key.Length == 0)
				return;

			IMediaSupport ms = MediaSupport.Instance;

			_langLoaded = Languages.Current;

			GetButtonImage(ref m_UpImage, ButtonGraphicType.Up);
			GetButtonImage(ref m_DownImage, ButtonGraphicType.Down);
		}

		protected override Image GetButtonImage(ref Image image, ButtonGraphicType type)
		{
			if (!_stretchGraphics)
			{
				return base.GetButtonImage(ref image, type);
			}
			if (image != null) return image;
			if (m_dbKey == null || m_dbKey.Length == 0) return null;
			Image img = MediaSupport.Instance.GetButtonGraphic(m_dbKey, type);
			// Width and height are kept at least 1, because a zero-sized Bitmap cannot be created.
			image = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
			using (Graphics g = Graphics.FromImage(image))
			{
				// For a 90-pixel-wide graphic on a 255x90 button, third is 30: source 30..60
				// stretches to 30..225, 0..30 copies to 0..30, and 60..90 copies to 225..255, each
				// scaled to the button's height.
				int third = img.Width / 3;
				Rectangle srcR = new Rectangle(third, 0, third, img.Height);

				Rectangle dstR = new Rectangle(third, 0, Width - 2 * third, Height);
				// The middle strip is skipped when the button is narrower than two thirds of the
				// source width.
				if (dstR.Width > 0) g.DrawImage(img, dstR, srcR, GraphicsUnit.Pixel);
				srcR = new Rectangle(0, 0, third, img.Height);
				dstR = new Rectangle(0, 0, third, Height);
				g.DrawImage(img, dstR, srcR, GraphicsUnit.Pixel);
				srcR = new Rectangle(img.Width - third, 0, third, img.Height);
				dstR = new Rectangle(Width - third, 0, third, Height);
				g.DrawImage(img, dstR, srcR, GraphicsUnit.Pixel);
			}
			return image;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			if (_stretchGraphics)
			{
				// Rebuilds the stretched images at the new size and drops the background capture.
				LoadGraphicsForKey(DatabaseKey);
				Invalidate();
				RefreshBackground();
			}
			base.OnSizeChanged(e);
		}

		protected override void RenderButtonText(Graphics g)
		{
			// For example, margins (5,4,5,4) on a 255x90 button give a text area of (5,4,245,82).
			Rectangle textArea = new Rectangle(
				LeftMargin, TopMargin, 
				Width - (LeftMargin + RightMargin),
				Height - (TopMargin + BottomMargin));
			ITextProperties component = this;
			string textColorKey = component.TextColorKey;
			bool validTextSizeFound = false;
			string text = GuiUtils.GetDrawText(this, component);
			if (text == null) text = "";
			else text = text.Trim();

			// Must ensure that we're using a font that is distinct to this object.
			// Otherwise we wind up cascading the size difference through the object hierarchy.
			Font baseFont = component.TextFont;
			// fnt starts as the shared base font and is replaced only by fonts created below,
			// which are the only ones disposed.
			Font fnt = baseFont;
			if (_shrinkTextToFit)
			{
				while (!validTextSizeFound)
				{
					SizeF fittedText = GuiUtils.MeasureText(g, text, 0, textArea,
					    component.TextTrimming, component.TextAlignLocked, ContentAlignment.TopLeft,
					    textColorKey, ForeColor, component.TextOpacity, fnt, Font);
					if (fittedText.Height <= textArea.Height)
					{
						// The general height of the button's text fits as wanted.
						// Therefore test for a wordbreak.
						validTextSizeFound = true;

						// Each word is measured in a 1024x1024 area, so it stays on one line and
						// its width shows whether it could be broken.
						Rectangle textAreaBigWidth = new Rectangle(System.Drawing.Point.Empty, new Size(1024, 1024));
						foreach (string word in text.Split(' ', '\n'))
						{
							SizeF wordSize = GuiUtils.MeasureText(g, word, 0, textAreaBigWidth,
							    component.TextTrimming, component.TextAlignLocked, ContentAlignment.TopLeft,
							    textColorKey, ForeColor, component.TextOpacity, fnt, Font);
							if (wordSize.Width > fittedText.Width)
							{
								// One of the words in the text is too long and would overflow the button.
								validTextSizeFound = false;
							}
						}
					}
					if (!validTextSizeFound)
					{
						// Text does not fit; decrement the font size by 0.05.
						if (fnt.Size <= 0.05) validTextSizeFound = true;	// shouldn't happen!
						else
						{
							// For example, a 12 pt font that fails twice is drawn at 11.9 pt.
							Font smaller = new Font(fnt.FontFamily, fnt.Size - 0.05f, fnt.Style, GraphicsUnit.Point, DEFAULT_CHARSET);
							if (fnt != baseFont) fnt.Dispose();
							fnt = smaller;
						}
					}
				}
			}
			// Measuring used TopLeft; the final draw uses the configured TextAlign inside the same
			// area.
			GuiUtils.DrawText(g, (string)text,
				0, textArea,
				component.TextTrimming, component.TextAlignLocked, component.TextAlign,
				textColorKey, ForeColor, component.TextOpacity, fnt, Font);
			if (fnt != baseFont) fnt.Dispose();
		}

		#region Text Drawing

		/// <summary>
		/// Whether or not to shrink the text to fit the text area.
		/// </summary>
		[DefaultValue(true), Description("Whether or not to shrink the text to fit the text area.")]
		public bool ShrinkTextToFit
		{
			get { return _shrinkTextToFit; }
			set
			{
				if (value == _shrinkTextToFit)
					return;
				_shrinkTextToFit = value;
				Invalidate();
			}
		}


		/// <summary>
		/// Text margins (left, top, right, bottom)
		/// </summary>
		[Description("Text margins: left,top,right,bottom")]
		public Rectangle TextMargins
		{
			get { return _textMargins; }
			set
			{
				_textMargins = value;
				Invalidate();
			}
		}

		private int LeftMargin { get { return _textMargins.X; } }
		private int RightMargin { get { return _textMargins.Width; } }
		private int TopMargin { get { return _textMargins.Y; } }
		private int BottomMargin { get { return _textMargins.Height; } }

		#endregion

		#region Graphics Drawing

		[DefaultValue(true), Description("Whether or not to shrink/expand button graphics to fit button")]
		public bool StrecthGraphicsToFit
		{
			get { return _stretchGraphics; }
			set
			{
				if (value == _stretchGraphics)
					return;

				_stretchGraphics = value;
				// Slots are nulled first, so the reload that follows disposes nothing it finds in
				// them.
				m_UpImage = null;
				m_DownImage = null;
				m_DisabledImage = null;
				m_HilightedImage = null;
				LoadGraphicsForKey(DatabaseKey);
				Invalidate();
				RefreshBackground();
			}
		}

		#endregion

		/// <summary>
		/// Sets the default name and a 255x90 size.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// ImageButtonEx
			//
			Name = "ImageButtonEx";
			Size = new System.Drawing.Size(255, 90);

		}

	}
}
