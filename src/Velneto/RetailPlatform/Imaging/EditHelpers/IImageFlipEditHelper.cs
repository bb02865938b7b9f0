namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	public interface IImageFlipEditHelper
	{
		/// <summary>
		/// Add a flip-vertical transform to the generic count of flips
		/// </summary>
		void FlipVertical();

		/// <summary>
		/// Add a flip-horizontal transform to the generic count of flips
		/// </summary>
		void FlipHorizontal();
	}
}
