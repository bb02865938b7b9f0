namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Produces an image where all pixels within a circle of radius (width/2) are set to 255
	/// and all values outside of this region are set to zero.
	/// </summary>
	public class CircleMaskRegion : ByteRegion
	{
		/// <summary>
		/// Createan nstance of CircleMaskRegion
		/// </summary>
		/// <param name="width"></param>
		public CircleMaskRegion(int width) : base(width, width)
		{
			this.ByteStream = new byte[width * width];
			double r = (double)width/2.0;
			double r2 = r * r;
			int Cnt = 0;
			int start = -(int)(r - 0.5);
			int end = start + width;
			double c = start + (width - 1) / 2.0;
			for (int y = start; y < end; y++)
			{
				for (int x = start; x < end; x++)
				{
					if ((((double)x - c) * ((double)x - c) + ((double)y - c) * ((double)y - c)) < r2)
					{
						this.ByteStream[Cnt] = (byte)255;
					}
					else
					{
						this.ByteStream[Cnt] = (byte)0;
					}
					Cnt++;
				}
			}
		}
		/// <summary>
		/// Override ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "CircleMaskRegion" + this.BoundingBox.ToString();
		}
	}
}
