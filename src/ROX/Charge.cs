/*
 * Holds one charge as a labeled ROX object, so it can be written once under its label and referred
 * to elsewhere through Resolve. Each value-typed amount is paired with a bool ...Specified flag
 * that XmlSerializer checks. The amount is written only while its flag is true, and reading the
 * element sets the flag. The string members and ModifierSet have no flag and are left out when
 * null.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Charge.
    /// </summary>
    [Serializable]
    public class Charge : LabeledObject<Charge>
    {
        public string ChargeIdentifier { get; set; }
        public string CreatorID { get; set; }
        public string Destination { get; set; }
        public ModifierSet ModifierSet { get; set; }
        public string Name { get; set; }
        public decimal Percentage { get; set; }
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. After assigning Percentage, set this to
        /// true, or the value is dropped on write.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool PercentageSpecified { get; set; }
        public decimal PriceOverride { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool PriceOverrideSpecified { get; set; }
        public int Quantity { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool QuantitySpecified { get; set; }
        public decimal Revenue { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool RevenueSpecified { get; set; }
        public decimal TotalPrice { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool TotalPriceSpecified { get; set; }
        public int Type { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool TypeSpecified { get; set; }
        public string UPC { get; set; }
        public decimal UnitPrice { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool UnitPriceSpecified { get; set; }
        public decimal Value { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool ValueSpecified { get; set; }
    }
}
