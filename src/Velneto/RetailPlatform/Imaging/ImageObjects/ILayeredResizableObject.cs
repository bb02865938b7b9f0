namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Basic operation on layered resizable object
	/// </summary>
	public interface ILayeredResizableObject : ILayeredObject
	{
		/// <summary>
		/// WidthAfterClip
		/// </summary>
		double ComposedWidth { get; set; }

		/// <summary>
		/// HeightAfterClip
		/// </summary>
		double ComposedHeight { get; set; }
	}
}
