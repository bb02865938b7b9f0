using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetTypeAppliedAssetManipulation.
    /// </summary>
    [Serializable]
    public class AssetTypeAppliedAssetManipulation
    {
        public string TypeOfOperation { get; set; }
    }
}
