using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Drawing helpers shared by the kiosk controls: the background behind a transparent control,
	/// the text of a control drawn with its text properties, fonts and colours from MediaSupport.
	/// </summary>
	public class GuiUtils
	{
		private GuiUtils()
		{
		}

		#region Background

		/// <summary>
		/// Returns an image of what lies behind the control: the image of the parent that provides one
		/// (ITransparencyImageProvider), else the parents' background colour and background image.
		/// With showBackground the control's own background colour and image are drawn over it.
		/// </summary>
		public static Image GetBackground(Control control, bool showBackground)
		{
			int width = Math.Max(1, control.Width);
			int height = Math.Max(1, control.Height);
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				DrawParentBackground(g, control.Parent, control.Bounds);
				if (showBackground)
				{
					DrawOwnBackground(g, control, new Rectangle(0, 0, width, height));
				}
			}
			return bitmap;
		}

		private static void DrawParentBackground(Graphics g, Control parent, Rectangle bounds)
		{
			if (parent == null) return;

			ITransparencyImageProvider provider = parent as ITransparencyImageProvider;
			Image parentImage = provider != null ? provider.Image : null;
			if (parentImage != null)
			{
				g.DrawImage(parentImage, new Rectangle(0, 0, bounds.Width, bounds.Height), bounds, GraphicsUnit.Pixel);
				return;
			}

			if (parent.BackColor.A < 255 && parent.Parent != null && !(parent is Form))
			{
				Rectangle inGrandParent = bounds;
				inGrandParent.Offset(parent.Location);
				DrawParentBackground(g, parent.Parent, inGrandParent);
			}

			GraphicsState state = g.Save();
			g.TranslateTransform(-bounds.X, -bounds.Y);
			DrawOwnBackground(g, parent, parent.ClientRectangle);
			g.Restore(state);
		}

		private static void DrawOwnBackground(Graphics g, Control control, Rectangle area)
		{
			Color back = control.BackColor;
			if (back.A > 0)
			{
				using (Brush brush = new SolidBrush(back))
				{
					g.FillRectangle(brush, area);
				}
			}
			Image image = control.BackgroundImage;
			if (image != null)
			{
				switch (control.BackgroundImageLayout)
				{
					case ImageLayout.Stretch:
						g.DrawImage(image, area);
						break;
					case ImageLayout.Zoom:
						{
							float scale = Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height);
							float zoomWidth = image.Width * scale;
							float zoomHeight = image.Height * scale;
							g.DrawImage(image, area.X + (area.Width - zoomWidth) / 2, area.Y + (area.Height - zoomHeight) / 2, zoomWidth, zoomHeight);
						}
						break;
					case ImageLayout.Center:
						g.DrawImage(image, area.X + (area.Width - image.Width) / 2, area.Y + (area.Height - image.Height) / 2, image.Width, image.Height);
						break;
					case ImageLayout.Tile:
						using (TextureBrush brush = new TextureBrush(image))
						{
							g.FillRectangle(brush, area);
						}
						break;
					default:
						g.DrawImage(image, area.X, area.Y, image.Width, image.Height);
						break;
				}
			}
		}

		/// <summary>
		/// Whether the image has an alpha channel, so that what lies behind it shows through.
		/// </summary>
		public static bool HasTransparency(Image image)
		{
			if (image == null) return false;
			return Image.IsAlphaPixelFormat(image.PixelFormat);
		}

		/// <summary>
		/// Captures the backgrounds of the transparent controls in the control's tree so that
		/// they paint at once the first time they are shown. Errors are swallowed: missing
		/// graphics are a valid result here.
		/// </summary>
		public static void PreloadTransparentControlGraphics(Control control)
		{
			try
			{
				foreach (Control child in control.Controls)
				{
					ITransparentControl3 transparent = child as ITransparentControl3;
					if (transparent != null && child.Visible)
					{
						transparent.RenderIfNecessary();
					}
					PreloadTransparentControlGraphics(child);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns an image of the control as it is painted now.
		/// </summary>
		public static Image SnapshotControl(Control control)
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			return bitmap;
		}

		/// <summary>
		/// Fills the area with a checker pattern (shows where an image is transparent).
		/// </summary>
		public static void FillWithCheckerPattern(Graphics g, int width, int height, Color foreColor, Color backColor, int squareSize)
		{
			using (Brush back = new SolidBrush(backColor))
			using (Brush fore = new SolidBrush(foreColor))
			{
				g.FillRectangle(back, 0, 0, width, height);
				for (int y = 0; y < height; y += squareSize)
				{
					for (int x = (y / squareSize) % 2 * squareSize; x < width; x += 2 * squareSize)
					{
						g.FillRectangle(fore, x, y, squareSize, squareSize);
					}
				}
			}
		}

		/// <summary>
		/// Turns the bitmap into the drop shadow of its content: each pixel takes the shadow colour
		/// with the bitmap's alpha, blurred over blurWidth pixels and scaled by opacity.
		/// </summary>
		public static void CreateDropShadow(Bitmap bitmap, Color shadowColor, float opacity, float blurWidth)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;
			int radius = Math.Max(0, (int)blurWidth);
			int[] alpha = new int[width * height];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					alpha[y * width + x] = bitmap.GetPixel(x, y).A;

			int[] blurred = BoxBlur(BoxBlur(alpha, width, height, radius, true), width, height, radius, false);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int a = (int)(blurred[y * width + x] * opacity);
					a = Math.Max(0, Math.Min(255, a));
					bitmap.SetPixel(x, y, Color.FromArgb(a, shadowColor));
				}
			}
		}

		private static int[] BoxBlur(int[] source, int width, int height, int radius, bool horizontal)
		{
			if (radius == 0) return source;
			int[] result = new int[source.Length];
			int lines = horizontal ? height : width;
			int length = horizontal ? width : height;
			for (int line = 0; line < lines; line++)
			{
				for (int i = 0; i < length; i++)
				{
					int sum = 0;
					int count = 0;
					for (int k = Math.Max(0, i - radius); k <= Math.Min(length - 1, i + radius); k++)
					{
						sum += horizontal ? source[line * width + k] : source[k * width + line];
						count++;
					}
					if (horizontal) result[line * width + i] = sum / count;
					else result[i * width + line] = sum / count;
				}
			}
			return result;
		}

		/// <summary>
		/// Sets the colours a progress bar is drawn with.
		/// </summary>
		public static void SetProgressBarColors(ProgressBar progressBar, Color backColor, Color foreColor)
		{
			progressBar.BackColor = backColor;
			progressBar.ForeColor = foreColor;
		}

		#endregion

		#region Text

		/// <summary>
		/// Loads the font of the control's text font category from MediaSupport into TextFont.
		/// A category MediaSupport has no font for leaves TextFont empty: the control's Font is used.
		/// </summary>
		public static void LoadTextFont(Control control)
		{
			ITextProperties properties = control as ITextProperties;
			if (properties == null) return;
			Font font = null;
			try
			{
				font = MediaSupport.Instance.GetFontForCategory(properties.TextFontCategory);
				if (font != null) font = (Font)font.Clone();
			}
			catch (Exception)
			{
				font = null;
			}
			properties.TextFont = font;
		}

		/// <summary>
		/// The text the control shows: the text MediaSupport gives for its key in the current language,
		/// or its own Text when it has no key. A TransparentLabel shows whichever of its Text and its key
		/// was set last; another control shows its Text only when TextUseParentText is set (with a key: and
		/// it has one), so that a designer's default Text, such as a button's "imageButton1", does not show.
		/// </summary>
		public static string GetDrawText(Control control, ITextProperties properties)
		{
			string key = properties.TextDatabaseKey;
			TransparentLabel label = control as TransparentLabel;
			if (string.IsNullOrEmpty(key) && label != null) key = label.DatabaseKey;
			if (string.IsNullOrEmpty(key)) return label != null || properties.TextUseParentText ? control.Text : "";
			if (label != null ? label.TextSetLast : (properties.TextUseParentText && !string.IsNullOrEmpty(control.Text)))
			{
				return control.Text;
			}

			string language = Languages.Current;
			if (properties.TextLoaded == null || properties.TextLangLoaded != language)
			{
				properties.TextLoaded = MediaSupport.Instance.GetTextString(key);
				properties.TextLangLoaded = language;
			}
			return properties.TextLoaded;
		}

		/// <summary>
		/// Draws the control's text (see GetDrawText) into its client area with its text properties.
		/// </summary>
		public static void DrawText(Graphics g, Control control)
		{
			ITextProperties properties = control as ITextProperties;
			if (properties == null) return;
			string text = GetDrawText(control, properties);
			if (text == null) return;
			text = text.Trim();
			if (text.Length == 0) return;
			if (properties.TextFont == null) LoadTextFont(control);

			DrawText(g, text, properties.TextMargin, control.ClientRectangle, properties.TextTrimming,
				properties.TextAlignLocked, properties.TextAlign, properties.TextColorKey, control.ForeColor,
				properties.TextOpacity, properties.TextFont, control.Font);
		}

		/// <summary>
		/// Draws the text into bounds less the margin, aligned, trimmed, in the colour of textColorKey
		/// (defaultColor when MediaSupport has none) with the opacity, in textFont (defaultFont when none).
		/// </summary>
		public static void DrawText(Graphics g, string text, int margin, Rectangle bounds, StringTrimming trimming,
			bool textAlignLocked, ContentAlignment textAlign, string textColorKey, Color defaultColor,
			int textOpacity, Font textFont, Font defaultFont)
		{
			if (text == null || text.Length == 0) return;
			Font font = null;
			Brush brush = null;
			RectangleF rect = RectangleF.Empty;
			StringFormat format = null;
			SetupToDrawText(margin, bounds, trimming, textAlignLocked, textAlign, textColorKey, defaultColor,
				textOpacity, textFont, defaultFont, ref font, ref brush, ref rect, ref format);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			g.DrawString(text, font, brush, rect, format);
			brush.Dispose();
			format.Dispose();
		}

		/// <summary>
		/// Measures the control's text as DrawText(Graphics, Control) would draw it.
		/// </summary>
		public static SizeF MeasureText(Graphics g, Control control)
		{
			ITextProperties properties = control as ITextProperties;
			if (properties == null) return SizeF.Empty;
			string text = GetDrawText(control, properties);
			if (text == null) return SizeF.Empty;
			if (properties.TextFont == null) LoadTextFont(control);

			return MeasureText(g, text.Trim(), properties.TextMargin, control.ClientRectangle, properties.TextTrimming,
				properties.TextAlignLocked, properties.TextAlign, properties.TextColorKey, control.ForeColor,
				properties.TextOpacity, properties.TextFont, control.Font);
		}

		/// <summary>
		/// Measures the text as DrawText would draw it into bounds (margins included).
		/// </summary>
		public static SizeF MeasureText(Graphics g, string text, int margin, Rectangle bounds, StringTrimming trimming,
			bool textAlignLocked, ContentAlignment textAlign, string textColorKey, Color defaultColor,
			int textOpacity, Font textFont, Font defaultFont)
		{
			if (text == null) return SizeF.Empty;
			Font font = null;
			Brush brush = null;
			RectangleF rect = RectangleF.Empty;
			StringFormat format = null;
			SetupToDrawText(margin, bounds, trimming, textAlignLocked, textAlign, textColorKey, defaultColor,
				textOpacity, textFont, defaultFont, ref font, ref brush, ref rect, ref format);
			SizeF size = g.MeasureString(text, font, new SizeF(rect.Width, float.MaxValue), format);
			brush.Dispose();
			format.Dispose();
			return new SizeF(size.Width + 2 * margin, size.Height + 2 * margin);
		}

		/// <summary>
		/// Works out the font, brush, rectangle and format to draw text with (see DrawText).
		/// </summary>
		public static void SetupToDrawText(int margin, Rectangle bounds, StringTrimming trimming, bool textAlignLocked,
			ContentAlignment textAlign, string textColorKey, Color defaultColor, int textOpacity, Font textFont,
			Font defaultFont, ref Font font, ref Brush brush, ref RectangleF rect, ref StringFormat format)
		{
			font = textFont != null ? textFont : defaultFont;
			if (font == null) font = Control.DefaultFont;

			Color color = defaultColor;
			if (textColorKey != null && textColorKey.Length > 0)
			{
				color = MediaSupport.Instance.GetColor(textColorKey, defaultColor);
			}
			int opacity = Math.Max(0, Math.Min(255, textOpacity));
			brush = new SolidBrush(Color.FromArgb(opacity * color.A / 255, color));

			rect = new RectangleF(bounds.X + margin, bounds.Y + margin,
				Math.Max(0, bounds.Width - 2 * margin), Math.Max(0, bounds.Height - 2 * margin));

			format = new StringFormat();
			format.Trimming = trimming;
			switch (textAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					format.Alignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					format.Alignment = StringAlignment.Center;
					break;
				default:
					format.Alignment = StringAlignment.Far;
					break;
			}
			switch (textAlign)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					format.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					format.LineAlignment = StringAlignment.Center;
					break;
				default:
					format.LineAlignment = StringAlignment.Far;
					break;
			}
			if (textAlignLocked)
			{
				format.Alignment = StringAlignment.Near;
			}
		}

		#endregion
	}
}
