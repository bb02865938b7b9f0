/*
 * A UPC-A barcode line, printed with the barcode attributes its line definition gives.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A UPC-A barcode line.</summary>
    public class UpcALineNode : BarcodeNodeBase
    {
        public UpcALineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
