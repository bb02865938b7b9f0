using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's AspectRatioControlType.
    /// </summary>
    [Serializable]
    public class AspectRatioControlType
    {
        public bool variableProductLength { get; set; }
        public bool zoomAndCrop { get; set; }
    }
}
