using System.Collections.Generic;

namespace Velneto.RetailPlatform.IPRConnector
{
	/// <summary>
	/// This is an interface to IPR's native photo album object.
	/// </summary>
	public interface IPhotoAlbum2 : IPhotoAlbum 
	{
		void AddPhotos(List<IMedia> photos);
		List<IMedia> Photos { get; }
	}

}
