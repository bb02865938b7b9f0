/*
 * EAN-13 line that stores only the attributes and data; null data becomes an empty string.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>An EAN-13 barcode line.</summary>
    public class Ean13LineNode : BarcodeNodeBase
    {
        public Ean13LineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
