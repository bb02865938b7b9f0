using Velneto.RetailPlatform.ISIXML;
using System.IO;

namespace Velneto.RetailPlatform.BiometricIDImage
{
    /// <summary>
    /// Represents an asset that will be included in the output package
    /// </summary>
    public class Asset
    {

        /// <summary>
        /// Creates a new asset item for this asset
        /// </summary>
        public AssetType CreateAssetItem() 
        {
            AssetType asset = new AssetType();

            asset.AssetID = this.AssetID;
            asset.TypeOfAsset = new AssetTypeTypeOfAsset();
            asset.TypeOfAsset.Value = "IMAGE";
            
            asset.AssetURL = new AssetTypeAssetURL[1];
            asset.AssetURL[0] = new AssetTypeAssetURL();
            asset.AssetURL[0].URL = this.TargetFileName;

            return asset;
        }

        /// <summary>
        /// The output file path
        /// </summary>
        /// <param name="path"></param>
        public Asset(string path)
        {
            this.Path = path;
        }

        public string Path { get; private set; }

        public string ProductIdentifier { get; set; }

        public string FileName
        {
            get { return System.IO.Path.GetFileName(this.Path); }
        }

        public string AssetID { get; set; }

        public string TargetFileName
        {
            get { return AssetID + System.IO.Path.GetExtension(this.FileName); }
        }
    }
}
