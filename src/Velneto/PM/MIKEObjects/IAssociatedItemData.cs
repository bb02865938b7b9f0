/*
 * Internal contract, visible only inside this assembly, with one readable and writable
 * ProductItemIdentifier property.
 */
namespace Velneto.PM.MIKEObjects
{
    internal interface IAssociatedItemData
    {
        ProductItemIdentifier AssociatedProductItemID { get; set; }
    }
}
