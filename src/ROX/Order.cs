using System;

namespace ROX
{
    /// <summary>
    /// The root of a ROX (retail order XML) order: what the shopping cart converts into and loads from. The items
    /// (products, photo books...) are in the order the cart holds them; the order's own charges, attributes and
    /// customer attributes come with them.
    /// </summary>
    [Serializable]
    public partial class Order : LabeledObject<Order>
    {
        public AttributeList Attributes { get; set; }
        public Charge[] Charge { get; set; }
        public string Currency { get; set; }
        public AttributeList CustomerAttributes { get; set; }
        public OrderedItem[] OrderedItem { get; set; }
    }
}
