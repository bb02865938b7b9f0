using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Defines a rectangular mask region
	/// </summary>
	public class RectangleMaskRegion : ByteRegion
	{
		/// <summary>
		/// Create an instance of RectangleMaskRegion
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public RectangleMaskRegion(int width, int height) : base (width, height)
		{
		}
		/// <summary>
		/// Create an instance of RectangleMaskRegion covering the given rectangle
		/// </summary>
		/// <param name="rect"></param>
		public RectangleMaskRegion(Rectangle rect) : base (rect.Width, rect.Height)
		{
			this.XLoc = rect.X;
			this.YLoc = rect.Y;
		}
		/// <summary>
		/// Override ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "RectangleMaskRegion" + this.BoundingBox.ToString();
		}
	}
}
