using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Image source is a source whose raw input is a native device format.
	/// </summary>
	public interface IImageSource : ISource
	{
		/// <summary>
		/// The edit helper gets/sets per-element edit properties.
		/// </summary>
		IImageEditHelper EditHelper { get; }
        
		//-----------------------------------------------------------------------------------
		/// <summary>
		/// Whether the Image Source has image data.  Not all sources are intended to
		/// represent an image (the chain), for example a caption.
		/// </summary>
		bool HasImageData { get; }

        //-----------------------------------------------------------------------------------
		/// <summary>
		/// Whether image data can be extracted from this input.
		/// There are times we deal with image data extraction, and only allow these instances of
		/// IImageSource to return image data.  What do we do when these inputs are required for ShoppingCart.ConvertToROX though?
		/// </summary>
		bool CanGetImageData { get; }
        
		//-----------------------------------------------------------------------------------
		/// <summary>
		/// The image source tag is something like the filename for a (see ImageSource.IMAGE_ORIGIN_FILE_NAME).
		/// Use with care!
		/// </summary>
		string ImageSourceTag
		{ 
			get; 
		}

		//-----------------------------------------------------------------------------------
		ImageRotation Rotation
		{
			get;
			set;
		}
	}
}
