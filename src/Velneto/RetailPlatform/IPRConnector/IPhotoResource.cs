namespace Velneto.RetailPlatform.IPRConnector
{
	/// <summary>
	/// This interface describes a version of the photo resource that is
	/// based on IPR's schema, although it could be used for any type
	/// of content really as the fields are fairly generic.
	/// </summary>
	public interface IPhotoResource : IMediaResource
	{
		int Width { get; }

		int Height { get; }

		string RequestedImageSize { get; set; }
	}

}
