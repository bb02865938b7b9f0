using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's PromotionType.
    /// </summary>
    [Serializable]
    public class PromotionType
    {
        public string PromotionID { get; set; }
        public string RefID { get; set; }
    }
}
