/*
 * Describes one line of an order: its product codes and attributes, the assets it uses, its
 * quantity and pricing, and references to other lines by ID.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderLineType.
    /// </summary>
    [Serializable]
    public class OrderLineType
    {
        public OrderLineTypeAdditionalProductCode[] AdditionalProductCode { get; set; }
        public AssetIDType[] AssetItem { get; set; }
        public string OrderLineID { get; set; }
        public PriceableType Priceable { get; set; }
        public bool Printable { get; set; }
        public OrderLineTypeProductAttributes[] ProductAttributes { get; set; }
        public OrderLineTypeProductCode ProductCode { get; set; }
        public ProductTypeType ProductType { get; set; }
        /// <summary>
        /// XmlSerializer writes ProductType only when this is true and sets this flag when the
        /// element is read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool ProductTypeSpecified { get; set; }
        public string PromotionRefID { get; set; }
        /// <summary>
        /// Kept as a string, so no numeric check happens when the order loads.
        /// </summary>
        public string Quantity { get; set; }
        public string[] ReferenceOrderLineID { get; set; }
    }
}
