/*
 * One tax on the order, with its amount, type, description and an optional percentage.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderPricingTypeTaxes.
    /// </summary>
    [Serializable]
    public class OrderPricingTypeTaxes
    {
        public decimal Percentage { get; set; }
        /// <summary>
        /// Percentage is written only when this is true, and this flag is set when it is read, so a
        /// zero percentage can be told apart from an absent one.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool PercentageSpecified { get; set; }
        public string Type { get; set; }
        public decimal Value { get; set; }
        public string desc { get; set; }
    }
}
