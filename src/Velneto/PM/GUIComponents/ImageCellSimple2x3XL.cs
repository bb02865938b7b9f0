using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The plain XL image cell (ImageCellSimpleXL) whose picture area has the shape of the product's
	/// pictures: 2x3 until Reshape gives it the product (an id naming its size, such as "4x6" or
	/// "QuickBook8x8", gives the shape).
	/// </summary>
	public class ImageCellSimple2x3XL : ImageCellSimpleXL
	{
		private Rectangle _pictureArea = Rectangle.Empty;

		public ImageCellSimple2x3XL()
		{
			SetShape(2, 3);
		}

		/// <summary>
		/// Shapes the picture area for the product's pictures.
		/// </summary>
		public void Reshape(string productID)
		{
			Match size = Regex.Match(productID == null ? "" : productID, @"(\d+(?:\.\d+)?)\s*[xX]\s*(\d+(?:\.\d+)?)");
			if (size.Success)
			{
				double a = double.Parse(size.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
				double b = double.Parse(size.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
				if (a > 0 && b > 0)
				{
					SetShape(Math.Min(a, b), Math.Max(a, b));
				}
			}
		}

		private void SetShape(double shortSide, double longSide)
		{
			if (_pictureArea.IsEmpty)
			{
				_pictureArea = imaViewer.Bounds;
			}
			int height = _pictureArea.Height;
			int width = (int)Math.Round(height * shortSide / longSide);
			if (width > _pictureArea.Width)
			{
				width = _pictureArea.Width;
				height = (int)Math.Round(width * longSide / shortSide);
			}
			imaViewer.Bounds = new Rectangle(_pictureArea.X + (_pictureArea.Width - width) / 2,
				_pictureArea.Y + (_pictureArea.Height - height) / 2, width, height);
		}
	}

	/// <summary>
	/// The 2x3 image cell of the classic screens.
	/// </summary>
	public class ImageCellSimple2x3 : ImageCellSimple2x3XL
	{
	}
}
