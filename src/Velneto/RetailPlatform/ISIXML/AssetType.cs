/*
 * Describes one asset of an order: its ID, the URLs it can be fetched from, its kind and any
 * manipulations already applied.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetType.
    /// </summary>
    [Serializable]
    public class AssetType
    {
        public AssetTypeAppliedAssetManipulation[] AppliedAssetManipulation { get; set; }
        public string AssetID { get; set; }
        public AssetTypeAssetURL[] AssetURL { get; set; }
        public AssetTypeTypeOfAsset TypeOfAsset { get; set; }
    }
}
