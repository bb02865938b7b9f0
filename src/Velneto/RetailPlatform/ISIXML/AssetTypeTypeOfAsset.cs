using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetTypeTypeOfAsset.
    /// </summary>
    [Serializable]
    public class AssetTypeTypeOfAsset
    {
        public string Value { get; set; }
    }
}
