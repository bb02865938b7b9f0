namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A line holding a barcode of the data given, printed as its line definition's attributes say.</summary>
    public class BarcodeNodeBase : LineNodeBase
    {
        public BarcodeLineAttributes _barcodeAttributes;
        public string _data;

        /// <summary>No barcode yet (a line that stays empty when its barcode can't be made).</summary>
        public BarcodeNodeBase()
            : this(new BarcodeLineAttributes(), null)
        {
        }

        protected BarcodeNodeBase(BarcodeLineAttributes barcodeAttributes, string data)
        {
            _barcodeAttributes = barcodeAttributes;
            _data = data ?? string.Empty;
        }
    }
}
