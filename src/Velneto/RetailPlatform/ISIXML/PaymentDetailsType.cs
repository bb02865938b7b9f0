using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's PaymentDetailsType.
    /// </summary>
    [Serializable]
    public class PaymentDetailsType
    {
        public string PaymentMethod { get; set; }
    }
}
