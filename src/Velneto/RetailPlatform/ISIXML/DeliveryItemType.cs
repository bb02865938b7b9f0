using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's DeliveryItemType.
    /// </summary>
    [Serializable]
    public class DeliveryItemType
    {
        public string DeliveryAddressID { get; set; }
        public string DeliveryMethod { get; set; }
    }
}
