namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A barcode line whose symbology the attributes name.</summary>
    public class GenericBarcodeLineNode : BarcodeNodeBase
    {
        public GenericBarcodeLineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
