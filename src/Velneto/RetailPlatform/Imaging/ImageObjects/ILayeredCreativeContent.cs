namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Additional information about an image contained in an image 
	/// pack
	/// </summary>
	public interface ILayeredCreativeContent : ILayeredCreative
	{
		/// <summary>
		/// Name of BO containing the image
		/// </summary>
		string CreativeOwnerBOName { get; set; }
		/// <summary>
		/// CreativeCategory
		/// </summary>
		string CreativeCategory { get; set; }
		/// <summary>
		/// Description
		/// </summary>
		string Description { get; set; }
	}
}
