/*
 * Root object of an ISI XML order and the type Loader.LoadFromFile deserializes; it holds the
 * header, the body and the order-level attributes.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's Order.
    /// </summary>
    [Serializable]
    public class Order
    {
        public string ApplicationName { get; set; }
        public OrderBody Body { get; set; }
        public OrderHeader Header { get; set; }
        public string ID { get; set; }
        public DateTime date { get; set; }
        public OrderType type { get; set; }
        public string version { get; set; }
    }
}
