/*
 * Accepts any string that starts with http, in any case, and is longer than those four letters,
 * and returns it unchanged as a web image address. The out overload also parses the accepted
 * string into a System.Uri. CreateProductEdits wraps the address in a web image source whose size
 * is either given in full or left unknown.
 */
using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class HttpUriResolver : IUriResolver
    {
        private static readonly string http_prefix = "http";
        private static int http_prefix_length = http_prefix.Length;
   
        public static bool IsURL(string s)
        {
            return !string.IsNullOrWhiteSpace(s)
                                && s.Length != 0
                                && s.StartsWith(http_prefix, StringComparison.OrdinalIgnoreCase)
                                && s.Length - http_prefix_length != 0;
        }

        public string ResolveUri(string httpUri)
        {
            return IsURL(httpUri) ? httpUri : null;
        }

        public string ResolveUri(string uri, out System.Uri altUri)
        {
            var absUrl = ResolveUri(uri);

            if (absUrl != null)
            {
                altUri = new System.Uri(absUrl);
            }
            else
            {
                altUri = null;
            }

            return absUrl;
        }

        public ProductEdits CreateProductEdits(string uri, int? imageWidth, int? imageHeight, int? exifOrientation)
        {
            // this resolver does not deal in real image/file attributes
            if (!imageWidth.HasValue)
            {
                // Width and height are kept only as a pair, so width alone or height alone both
                // end up with neither.
                imageHeight = null;
            }
            else if (!imageHeight.HasValue)
            {
                imageWidth = null;
            }

            var url = ResolveUri(uri);

            if (url != null && url.Length > 0)
            {
                // The flag after the size is true exactly when no size survived, and a missing
                // orientation becomes an empty string through Nullable ToString.
                var editedImage = new ImageEdits(
                    new WebImageSource(url, 
                        imageWidth, imageHeight, !imageWidth.HasValue, exifOrientation.ToString()) { MediaObj = new Velneto.RetailPlatform.Input.InputMedia() });

                return new ProductEdits(editedImage);
            }

            return null;
        }
    }
}
