namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>An interleaved 2 of 5 (ITF) barcode line.</summary>
    public class ITFLineNode : BarcodeNodeBase
    {
        public ITFLineNode(BarcodeLineAttributes barcodeAttributes, string data)
            : base(barcodeAttributes, data)
        {
        }
    }
}
