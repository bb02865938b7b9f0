namespace Velneto.RetailPlatform.IPRConnector
{
	/// <summary>
	/// This is an interface to IPR's native photo album object.
	/// </summary>
	public interface IPhotoAlbum : IMediaGroup
	{
		void AddPhotos(IPhoto[] photos);
		void RemovePhotos();
	}
}
