/*
 * Copies an asset description from the content service reference into a serializable local
 * IAssetInfo. The copying constructor maps the asset type by name and derives FilePath from the
 * URL through FileHelper.
 */
using System;

using Velneto.RetailPlatform.RpCommonCode;
using SR = Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.ContentServiceClient
{
    [Serializable]
    public class AssetInfo : IAssetInfo
    {
        public AssetInfo()
        {
        }

        public AssetInfo(SR.AssetInfo assetInfo)
        {
            this.Type = Convert(assetInfo.Type);
            Description = assetInfo.Description;
            LocalFilename = assetInfo.LocalFilename;
            URL = assetInfo.URL;
            Bytes = assetInfo.Bytes;
            Checksum = assetInfo.Checksum;
            FilePath = FileHelper.GetFilePath(assetInfo.URL);
        }

        public AssetType Type { get; set; }
        public string URL { get; set; }
        public int Bytes { get; set; }
        public string LocalFilename { get; set; }
        public string Description { get; set; }
        public string Checksum { get; set; }
        public string FilePath { get; set; }

        private AssetType Convert(SR.AssetType srAssetType)
        {
            // Matches by member name, so a service value with no same-named local member makes
            // Enum.Parse throw.
            return (AssetType)Enum.Parse(typeof(AssetType), srAssetType.ToString());
        }

        private string GetFilePath(string URI)
        {
            if (String.IsNullOrEmpty(URI))
                return null;
            // relative filepath
            if (URI[0] == '\\')
                return URI;
            try
            {
                var uri = new Uri(URI);
                if (uri.Scheme.ToLower() == "file")
                    return uri.LocalPath;
            }
            catch (Exception)
            {
                // return the URI intact so we can diagnose it bettter - uninterpreted filepath
                return URI;
            }
            return null;
        }
    }
}
