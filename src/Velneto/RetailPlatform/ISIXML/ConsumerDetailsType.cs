using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's ConsumerDetailsType.
    /// </summary>
    [Serializable]
    public class ConsumerDetailsType
    {
        public string ConsumerAddressID { get; set; }
        public string ConsumerID { get; set; }
    }
}
