using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderHeader.
    /// </summary>
    [Serializable]
    public class OrderHeader
    {
        public SourceServiceType SourceService { get; set; }
        public SplitOrderDetailsType SplitOrderDetails { get; set; }
    }
}
