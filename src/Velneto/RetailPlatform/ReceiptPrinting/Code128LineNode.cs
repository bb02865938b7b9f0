/*
 * Code 128 line that stores only the attributes and data; null data becomes an empty string.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A Code 128 barcode line.</summary>
    public class Code128LineNode : BarcodeNodeBase
    {
        public Code128LineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
