// Stand-in for the Lab Manager barcode client (Velneto.RetailPlatform.LabMgr, talks to the lab manager's scanner service): no lab manager here, so no barcode ever arrives; listeners may subscribe.
using System;

namespace Velneto.RetailPlatform.LabMgr
{
    public class UPCEventArgs : EventArgs
    {
        public string BarcodeData { get; set; }
        public string CouponCode { get; set; }
    }

    /// <summary>A scanned order barcode: the order's business object ID (BarcodeData).</summary>
    public class BOOrderIDEventArgs : EventArgs
    {
        public string BarcodeData { get; set; }
    }

    public class BarcodeClient
    {
        private static readonly BarcodeClient _instance = new BarcodeClient();

        public static BarcodeClient Instance
        {
            get { return _instance; }
        }

        public event EventHandler<UPCEventArgs> OnUPCScanned;

        public event EventHandler<BOOrderIDEventArgs> OnBOOrderIDScanned;
    }
}
