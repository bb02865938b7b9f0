using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Summary description for ByteRegion.
	/// </summary>
	public class ByteRegion
	{
		/// <summary>
		/// The width of this byte stream
		/// </summary>
		public int Width { get; protected set; }
		/// <summary>
		/// The height of this byte stream
		/// </summary>
		public int Height { get; protected set; }
		/// <summary>
		/// The X coordinate of the upper left hand corner of this byte stream
		/// </summary>
		public int XLoc { get; set; }
		/// <summary>
		/// The Y coordinate of the upper left hand corner of this byte stream
		/// </summary>
		public int YLoc { get; set; }
		/// <summary>
		/// The array of data defining the bounding region
		/// </summary>
		public byte[] ByteStream { get; protected set; }
		/// <summary>
		/// Returns the bounding box of this instance
		/// </summary>
		public Rectangle BoundingBox
		{
			get { return new Rectangle(this.XLoc, this.YLoc, this.Width, this.Height); }
		}
     
		/// <summary>
		/// Spatially clip this instance and return this byte stream clipped to the specified rectangle
		/// </summary>
		/// <param name="x">The x coordinate of the upper left corner of the target rectangle</param>
		/// <param name="y">The y coordinate of the upper left corner of the target rectangle</param>
		/// <param name="w">The desired width of the clipping region</param>
		/// <param name="h">The desired height of the clipping region</param>
		/// <returns>ByteRegion The clipped byte region</returns>
		public ByteRegion ClipToRect(int x, int y, int w, int h)
		{
			return this.ClipToRect(new Rectangle(x, y, w, h));
		}
		/// <summary>
		/// Spatially clip this instance and return this byte stream clipped to the specified rectangle
		/// </summary>
		/// <param name="rect">The area to clip to</param>
		/// <returns>ByteRegion The clipped byte region</returns>
		public ByteRegion ClipToRect(Rectangle rect)
		{
			Rectangle rectThis = this.BoundingBox;
			// Nothing to clip if this region lies wholly inside the rectangle
			if (rect.Contains(rectThis)) return this;
			
			// Get the clipped region
			Rectangle rectClip = Rectangle.Intersect(rectThis, rect);
			if (rectClip.IsEmpty) throw new InvalidOperationException("The intersection of the region and the image cannot be empty");
			ByteRegion region = new ByteRegion(rectClip.Width, rectClip.Height);
			region.XLoc = rectClip.X;
			region.YLoc = rectClip.Y;
			if (this.ByteStream == null) return region;
			region.ByteStream = new byte[rectClip.Width * rectClip.Height];

			// Fill thr byte stream
			int offsetRemaining = this.Width - region.Width;
			int sampleIndex = ((region.YLoc - this.YLoc) * this.Width) + (region.XLoc - this.XLoc);
			int cnt = 0;
			for (int y = 0; y < region.Height; y++)
			{
				for (int i = 0; i < region.Width; i++) region.ByteStream[cnt++] = this.ByteStream[sampleIndex++];
				sampleIndex += offsetRemaining;
			}
			return region;
		}

		/// <summary>
		/// Create a new instance of ByteRegion
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public ByteRegion(int width, int height)
		{
			this.Width = width;
			this.Height = height;
			this.XLoc = 0;
			this.YLoc = 0;
			this.ByteStream = null;
		}

		/// <summary>
		/// Create a new instance of ByteRegion with the given sample stream
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="byteStream"></param>
		public ByteRegion(int width, int height, byte [] byteStream)
		{
			this.Width = width;
			this.Height = height;
			this.XLoc = 0;
			this.YLoc = 0;
			this.ByteStream = null;

			if ((width * height) == byteStream.Length) this.ByteStream = byteStream;
		}
		/// <summary>
		/// Override ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "ByteRegion" + this.BoundingBox.ToString();
		}

	}
}
