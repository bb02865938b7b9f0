/*
 * Contract for objects that build one album from a configuration key and a connector.
 */
namespace Velneto.RetailPlatform.IPRConnector
{
    interface IVirtualAlbumCreator
    {
        string VirtualAlbumCfgKey { set; }

        IprConnectorBase Connector { set; }

        IPhotoAlbum CreateAlbum();
    }
}
