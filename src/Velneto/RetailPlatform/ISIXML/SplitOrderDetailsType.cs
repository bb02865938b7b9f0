using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's SplitOrderDetailsType.
    /// </summary>
    [Serializable]
    public class SplitOrderDetailsType
    {
        public string ParentOrderID { get; set; }
    }
}
