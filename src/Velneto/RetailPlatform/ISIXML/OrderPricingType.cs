/*
 * Holds the order's money totals and taxes in one currency, as decimals so that the amounts stay
 * exact.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderPricingType.
    /// </summary>
    [Serializable]
    public class OrderPricingType
    {
        public decimal SubTotal { get; set; }
        /// <summary>
        /// SubTotal is written only when this is true, while Total and currency are always written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SubTotalSpecified { get; set; }
        public OrderPricingTypeTaxes[] Taxes { get; set; }
        public decimal Total { get; set; }
        public CurrencyType currency { get; set; }
    }
}
