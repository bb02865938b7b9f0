using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's VendorDetailsType.
    /// </summary>
    [Serializable]
    public class VendorDetailsType
    {
        public string VendorID { get; set; }
        public string VendorOrderID { get; set; }
    }
}
