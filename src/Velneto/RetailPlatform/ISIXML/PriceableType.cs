using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's PriceableType.
    /// </summary>
    [Serializable]
    public class PriceableType
    {
        public PricingType Pricing { get; set; }
    }
}
