using System;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class DummyUriResolver : IUriResolver
    {
        private static readonly string my_uri_prefix = "ka:dummy:";
        private static int my_uri_prefix_length = my_uri_prefix.Length;

        private string GetPath(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri) || uri.Length == 0
                    || !uri.StartsWith(my_uri_prefix, StringComparison.OrdinalIgnoreCase)
                    || uri.Length - my_uri_prefix_length == 0)
            {
                return null;
            }

            return uri.Substring(my_uri_prefix_length);
        }

        public string ResolveUri(string uri)
        {
            return GetPath(uri);
        }

        public string ResolveUri(string uri, out Uri altUri)
        {
            altUri = null;
            return ResolveUri(uri);
        }

        public ProductEdits CreateProductEdits(string uri, int? imageWidth, int? imageHeight, int? exifOrientation)
        {
            // Our needs are such that we will not examine the orientation value
            // of the image that is being dummied up until/unless DoIdentifyTransforms()
            // is then called.  Rather than managing and wrapping orientation throughout 
            // multiple properties and functions, we handle here what we can reasonably
            // validate.  Beyond that, this no-image-data image source behaves like any
            // other and will not hold a stand against its client data being invalid.
            
            if  (   !imageWidth.HasValue || imageWidth.Value <= 0
                 || !imageHeight.HasValue || imageHeight.Value <= 0
                 || ((exifOrientation.HasValue) && (exifOrientation.Value < 0 || exifOrientation.Value > 8))
                )
            {
                return null;
            }

            return new ProductEdits(
                new ImageEdits(
                    new DummyImageSource(imageWidth.Value, imageHeight.Value, exifOrientation ?? 1)
                        { MediaObj = new Velneto.RetailPlatform.Input.InputMedia() }));
        }
    }
}
