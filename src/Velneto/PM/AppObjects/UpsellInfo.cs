/*
 * Holds an upsell option's selection flags and the product, destination and quantity it requires.
 */
namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Being a struct, a default instance has false flags, null strings and zero quantity.
    /// </summary>
    public struct UpsellInfo
    {
        public bool Selectable;
        public bool Selected;
        public string Name;
        public string UpsellName;
        public string RequiredProductId;
        public string RequiredDestination;
        public string RequiredProduct;
        public int RequiredQuantity;
    }
}
