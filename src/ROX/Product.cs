/*
 * Holds one product of an order as a labeled ROX object: identifiers and names, quantity and
 * prices, its inputs, charges, attribute lists, edits and text hole values. OrderedItem refers to
 * it through its Product property. Each flagged value-typed member is written only while its
 * ...Specified flag is true. Quantity and OmitFromInvoice have no flag and are always written, as
 * 0 or false when unset.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) Product, what the shopping cart's converters make of theirs.
    /// </summary>
    /// <remarks>Its members are added as the converters that read and write them come into the build.</remarks>
    [Serializable]
    public partial class Product : LabeledObject<Product>
    {
        public AttributeList Attributes { get; set; }
        public int BundleGroupID { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool BundleGroupIDSpecified { get; set; }
        /// <summary>
        /// BundleReference and PrimaryProductReference are plain strings, not the Reference
        /// attribute of LabeledObject, so Resolve does not follow them.
        /// </summary>
        public string BundleReference { get; set; }
        public AttributeListList CalendarMonths { get; set; }
        public Charge[] Charge { get; set; }
        public AttributeListList CreativeContent { get; set; }
        public string Destination { get; set; }
        public AttributeListList EIAOrderLineProdAttributes { get; set; }
        public string ExternalProductName { get; set; }
        public AttributeList FinishingInstructions { get; set; }
        public string FulfilledProductIdentifier { get; set; }
        public ProductInput[] Input { get; set; }
        public string[] ManagedFile { get; set; }
        public ModifierSet ModifierSet { get; set; }
        public int MultiPageGroupNumber { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool MultiPageGroupNumberSpecified { get; set; }
        public string Name { get; set; }
        public bool OmitFromInvoice { get; set; }
        public string OrderLineID { get; set; }
        public EditSet PostProductEdits { get; set; }
        /// <summary>
        /// PriceOverride, UnitPrice and TotalPrice are decimals, so a value such as 19.99 keeps its
        /// exact digits. Each is left out unless its flag is true.
        /// </summary>
        public decimal PriceOverride { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool PriceOverrideSpecified { get; set; }
        public string PrimaryProductReference { get; set; }
        public string ProductIdentifier { get; set; }
        public AttributeListList QRCodes { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// ServiceLevel here is a ServiceLevel object, not the int that ISpecialtyProductRoxObj
        /// declares.
        /// </summary>
        public ServiceLevel ServiceLevel { get; set; }
        public SpecFileName SpecFileName { get; set; }
        public TextHoleValue[] TextHoleValue { get; set; }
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
    }
}
