using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetTypeAssetURL.
    /// </summary>
    [Serializable]
    public class AssetTypeAssetURL
    {
        public string URL { get; set; }
    }
}
