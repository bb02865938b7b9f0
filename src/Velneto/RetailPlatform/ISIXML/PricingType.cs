/*
 * Holds the amounts of a priceable item: a subtotal, a total and their per-item forms, in a
 * currency.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's PricingType.
    /// </summary>
    [Serializable]
    public class PricingType
    {
        public decimal SubTotal { get; set; }
        /// <summary>
        /// By the XmlSerializer convention, a false SubTotalSpecified leaves SubTotal out of the
        /// XML. XmlIgnore keeps the flag itself from being written. Total has no such flag, so it
        /// is always written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SubTotalSpecified { get; set; }
        public decimal SubTotalEach { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool SubTotalEachSpecified { get; set; }
        public decimal Total { get; set; }
        public decimal TotalEach { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool TotalEachSpecified { get; set; }
        public CurrencyType currency { get; set; }
    }
}
