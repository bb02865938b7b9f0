using System.Drawing;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// A rendered image together with its original index.
	/// </summary>
	internal class CachedImageInfo
	{
		public int originalIndex;
		public Image renderedImage;
		
		public CachedImageInfo(int index, Image image)
		{
			this.originalIndex = index;
			this.renderedImage = image;
		}
	}
}
