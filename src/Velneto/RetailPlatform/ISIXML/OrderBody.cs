/*
 * Groups the order's addresses, assets and order lines as arrays, alongside the order-wide
 * properties.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderBody.
    /// </summary>
    [Serializable]
    public class OrderBody
    {
        public AddressType[] AddressList { get; set; }
        public AssetType[] AssetList { get; set; }
        public OrderLineType[] OrderLineList { get; set; }
        public OrderPropertiesType OrderProperties { get; set; }
    }
}
