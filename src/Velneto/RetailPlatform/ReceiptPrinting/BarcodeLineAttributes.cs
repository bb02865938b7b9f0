namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>How the barcode lines of a line definition look.</summary>
    public class BarcodeLineAttributes : ICodabarAttributes
    {
        /// <summary>The barcode symbologies a receipt can print (some under two names).</summary>
        public enum BarcodeFormat
        {
            UPCA = 0,
            upcA = UPCA,
            EAN13 = 1,
            ITF = 2,
            ITF14 = ITF,
            Code128 = 3,
            CODE128 = Code128,
            UCC128 = 4,
            EXTENDED = 5
        }

        public BarCodeType _barCodeType = BarCodeType.Undefined;
        public BarCodeTriState _displayHumanReadable = BarCodeTriState.FALSE;

        public BarCodeTriState DisplayHumanReadable
        {
            get { return _displayHumanReadable; }
        }
    }
}
