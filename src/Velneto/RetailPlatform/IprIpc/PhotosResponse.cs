using System;
using System.Linq;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// This class defines the parameters returned from a query for photos in an album.
    /// </summary>
    [Serializable]
    public class PhotosResponse : Response
    {
        /// <summary>
        /// The photo album containing the photos.
        /// </summary>
        public PhotoAlbum Album { get; set; }

        /// <summary>
        /// The number of photos requested from the album.  
        /// </summary>
        public int PhotosRequested { get; set; }

        /// <summary>
        /// The number of photos actually returned from the album.  
        /// </summary>
        public int PhotosReturned { get; set; }

        /// <summary>
        /// The serialized data returned from IPRConnector.
        /// </summary>
        public ResponseData Result { get; set; }
    }
}
