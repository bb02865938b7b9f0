using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderLineTypeAdditionalProductCode.
    /// </summary>
    [Serializable]
    public class OrderLineTypeAdditionalProductCode
    {
        public string ProductCode { get; set; }
        public string Type { get; set; }
    }
}
