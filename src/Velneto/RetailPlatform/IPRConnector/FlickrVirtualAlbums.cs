/*
 * Builds one album from configuration values instead of from a server response. Both setters must
 * be filled before CreateAlbum is called. CreateAlbum reads the album owner from the connector's
 * state. Only when the configuration key contains "GetUnalbumedPhotos" and the current user is
 * that owner does it wrap the configured id and title in album XML and parse it through
 * PhotoAlbum; otherwise it returns null.
 */
using System.Xml.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;


namespace Velneto.RetailPlatform.IPRConnector
{
    class FlickrVirtualAlbums : IVirtualAlbumCreator
    {
        public string VirtualAlbumCfgKey { private get; set; }

        public IprConnectorBase Connector { private get; set; }

        public IPhotoAlbum CreateAlbum()
        {
            string albumOwnerID = Connector.GetStateValue(IprStateKeys._ALBUM_OWNER_ID);
            IPhotoAlbum photoAlbum = null;

            if (VirtualAlbumCfgKey.Contains("GetUnalbumedPhotos") && Connector.CurrentUserID.Equals(albumOwnerID))
            {
                XElement element = new XElement(
                    "albums",

                    new XElement("album",
                        new XElement("id",
                            Cfg.GetString(VirtualAlbumCfgKey, "id")),
                        new XElement("title",
                            Cfg.GetString(VirtualAlbumCfgKey, "title")),
                        new XElement("owner_id",
                            albumOwnerID))
                    );

                // The XML holds exactly one album element, so index 0 is that album, and because
                // it has no number_of_photos its MediaCount stays at -1.
                photoAlbum = PhotoAlbum.CreatePhotoAlbumsFromXML(element.ToString())[0];
            }

            return photoAlbum;
        }
    }
}
