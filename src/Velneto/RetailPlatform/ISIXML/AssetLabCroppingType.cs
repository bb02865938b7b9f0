/*
 * Describes a crop region for an asset; every value is kept as a string, so callers must parse the
 * coordinates and sizes themselves.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetLabCroppingType.
    /// </summary>
    [Serializable]
    public class AssetLabCroppingType
    {
        public string croppingType { get; set; }
        public string h { get; set; }
        public string w { get; set; }
        public string x1 { get; set; }
        public string x2 { get; set; }
        public string y1 { get; set; }
        public string y2 { get; set; }
    }
}
