/*
 * Declares the photo operations a connector exposes: paging through albums from an entry index,
 * filling albums with photos, fetching an order and reporting results. Each fetch returns the
 * response data and hands counts and objects back through out parameters. The overloads differ by
 * an explicit user id or by an extra count of photos filtered out.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.InternetConnector;
using System.Xml;

namespace Velneto.RetailPlatform.IPRConnector
{
    public interface IIprConnectorPhoto
    {
        IInternetResponseData GetAlbums(int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums);
        IInternetResponseData GetAlbums(string userId, int entryIndex, out int albumsRequested, out IPhotoAlbum[] albums);
        IInternetResponseData AddPhotosToAlbum(int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned);
        IInternetResponseData AddPhotosToAlbum(int entryIndex, IPhotoAlbum album, out int photosRequested, out int photosReturned, out int totalPhotosFilteredOut);
        IInternetResponseData AddPhotosToAlbums(int entryIndex, List<IPhotoAlbum> albums, out int photosRequested, out int photosReturned);
        IInternetResponseData GetOrder(out string orderXML);
        XmlDocument CreateOrderFromXML(string orderXML);
        void Results(string currency, string revenue, string unfulfilledItemsList);
    }
}
