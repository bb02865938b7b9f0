using System;
using System.Net;

namespace Velneto.RetailPlatform.Http
{
    /// <summary>
    /// Inherits from .Net's WebClient and adds GZIP and Deflate support for automatic decompression
    /// </summary>
    public class WebClient : System.Net.WebClient
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebClient()
        {
            AcceptCompressedResponse = false;
        }

        /// <summary>
        /// Overrides base class to include GZIP/deflate support
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (AcceptCompressedResponse)
            {
                ((HttpWebRequest)request).AutomaticDecompression =
                    DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }

            return request;
        }

        /// <summary>
        /// If set, the client will uncompress GZIP or deflate-compressed HTTP messages received from a server.
        /// </summary>
        public bool AcceptCompressedResponse { get; set; }
    }
}
