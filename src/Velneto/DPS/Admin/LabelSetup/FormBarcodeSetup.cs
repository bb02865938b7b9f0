using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;

namespace Velneto.DPS.Admin.LabelSetup
{
    /// <summary>
    /// The barcode setup screen of the labels (barcode printing on or off, its format, the UCC-128 prefix, a barcode
    /// per line item or for the order total; the screen is not in the first commit): its contract with the controller
    /// (FormBarcodeSetupController).
    /// </summary>
    public static class FormBarcodeSetup
    {
        public interface IFormBarcodeSetupController
        {
            bool BarcodeEnabled { get; set; }
            bool PricingEnabled { get; }
            string UCC128Prefix { get; set; }
            BarcodeFormat BarcodeFormat { get; set; }
            bool BarcodeTypeLineItemEnabled { get; set; }
            void SaveSettings();
            void EnteringForm();
            void Cancel();
        }
    }
}
