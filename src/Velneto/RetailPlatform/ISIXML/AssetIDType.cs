/*
 * Links an order line to one asset by AssetID, with optional cropping, rotation and aspect-ratio
 * settings.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AssetIDType.
    /// </summary>
    [Serializable]
    public class AssetIDType
    {
        public AspectRatioControlType AspectRatioControl { get; set; }
        public string AssetID { get; set; }
        public AssetLabCroppingType AssetLabCropping { get; set; }
        public AssetRotationType AssetRotation { get; set; }
        /// <summary>
        /// Not an element of its own; XmlSerializer writes AssetRotation only when this is true and
        /// sets this flag when the element is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool AssetRotationSpecified { get; set; }
    }
}
