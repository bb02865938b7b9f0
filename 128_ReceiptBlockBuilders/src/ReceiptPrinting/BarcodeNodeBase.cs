namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A line holding a barcode of the data given, printed as its line definition's attributes say.</summary>
    public abstract class BarcodeNodeBase : LineNodeBase
    {
        public BarcodeLineAttributes _barcodeAttributes;
        public string _data;

        protected BarcodeNodeBase(BarcodeLineAttributes barcodeAttributes, string data)
        {
            _barcodeAttributes = barcodeAttributes;
            _data = data ?? string.Empty;
        }
    }
}
