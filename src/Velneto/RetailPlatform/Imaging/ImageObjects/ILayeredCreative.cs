namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Basic information about an image contained in an image
	/// pack
	/// </summary>
	public interface ILayeredCreative
	{
		/// <summary>
		/// Unique identifier of the image
		/// </summary>
		/// <remarks>
		/// Kept for consistency with <see cref="ILayeredObject"/>
		/// </remarks>
		string CreativeIdentifier { get; set; }

		/// <summary>
		/// Name of the file containing the image
		/// </summary>
		string CreativeFile { get; set; }

		/// <summary>
		/// Name of the file containing the alpha mask of the image
		/// </summary>
		string CreativeMaskFile { get; set; }
	}
}
