using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) OrderedItem.
    /// </summary>
    [Serializable]
    public class OrderedItem : LabeledObject<OrderedItem>
    {
        public PhotoBook PhotoBook { get; set; }
        public Product Product { get; set; }
    }
}
