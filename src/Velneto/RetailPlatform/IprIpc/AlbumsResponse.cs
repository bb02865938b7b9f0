using System;
using System.Collections.Generic;
using System.Linq;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// This class defines the parameters returned from a query for photo albums.
    /// </summary>
    [Serializable]
    public class AlbumsResponse : Response
    {
        /// <summary>
        /// The number of albums requested.  0 indicates all albums.
        /// </summary>
        public int AlbumsRequested { get; set; }

        /// <summary>
        /// The list of albums returned.
        /// </summary>
        public List<PhotoAlbum> Albums { get; set; }

        /// <summary>
        /// The serialized data returned from IPRConnector.
        /// </summary>
        public ResponseData Result { get; set; }
    }
}
