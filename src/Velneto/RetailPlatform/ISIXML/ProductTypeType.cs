/*
 * Lists the kinds of product line an ISI XML order can carry.
 */
namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's ProductTypeType.
    /// </summary>
    public enum ProductTypeType
    {
        Physical,
        Image,
        Media,
        Both,
        Charge,
        Fee,
        Service,
        Promotion,
        DeliverySurcharge,
        ReorderSurcharge,
        OtherProduct,
        Special,
        /// <summary>
        /// These two share the values of Charge and Promotion, so either spelling parses to the
        /// same value.
        /// </summary>
        charges = Charge,
        promotion = Promotion
    }
}
