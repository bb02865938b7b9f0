/*
 * Code 3 of 9 line that stores only the attributes and data; null data becomes an empty string.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A Code 3 of 9 barcode line.</summary>
    public class Code3of9LineNode : BarcodeNodeBase
    {
        public Code3of9LineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
