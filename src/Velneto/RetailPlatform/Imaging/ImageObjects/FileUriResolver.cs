using System;
using System.IO;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public class FileUriResolver : IUriResolver
    {
        private static readonly string my_uri_prefix  = "file://";
        
        private string GetPath(string uri)
        {
            if (uri != null
                && uri.StartsWith(my_uri_prefix, StringComparison.OrdinalIgnoreCase)
                && System.Uri.IsWellFormedUriString(uri, UriKind.Absolute))
            {    
                var filePath = new Uri(uri).LocalPath;
                return filePath;
            }

            return null;
        }

        public string ResolveUri(string uri)
        {
            return GetPath(uri);
        }

        public string ResolveUri(string uri, out System.Uri altUri)
        {
            // The OJ value returned by our constructor has no use 
            // for an alternate URI.
            altUri = null;

            return GetPath(uri);
        }

        public ProductEdits CreateProductEdits(string uri, int? imageWidth, int? imageHeight, int? exifOrientation)
        {
            // Width, height and orientation are ignored here; only the path is used.
            string path = GetPath(uri);

            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            string constructorArg = path;

            FileImageSource fis = new FileImageSource(constructorArg) { MediaObj= new Velneto.RetailPlatform.Input.InputMedia() };

            // For example, C:\img\a.jpg becomes C:\img\a.amd.
            string metadataFilePath = System.IO.Path.ChangeExtension(constructorArg, "amd");

            //guard against malformation of certain path styles
            metadataFilePath = metadataFilePath.StartsWith(@"\") ? @"\" + metadataFilePath.TrimStart( //http://stackoverflow.com/a/2244636
                new char[] { '\\' }
                ) : metadataFilePath;

            // Any run of leading backslashes has been reduced to one before this existence check.
            bool metadataFileExistsForImportPath = System.IO.File.Exists(metadataFilePath);

            if (metadataFileExistsForImportPath)
            {
                fis.SetTrampAttribute("HAS-METADATA-FILE", true);
            }

            return new ProductEdits(new ImageEdits(fis));
        }
    }
}
