using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderLineTypeProductCode.
    /// </summary>
    [Serializable]
    public class OrderLineTypeProductCode
    {
        public string Description { get; set; }
        public string Value { get; set; }
    }
}
