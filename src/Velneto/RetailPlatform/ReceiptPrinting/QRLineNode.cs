/*
 * A QR code barcode line, printed with the barcode attributes its line definition gives.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A QR code barcode line.</summary>
    public class QRLineNode : BarcodeNodeBase
    {
        public QRLineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
