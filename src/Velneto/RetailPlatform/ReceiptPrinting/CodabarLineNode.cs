/*
 * Codabar barcode line that records its start and stop characters along with the data.
 */
namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A Codabar barcode line, with its start and stop symbols.</summary>
    public class CodabarLineNode : BarcodeNodeBase
    {
        /// <summary>
        /// The four start/stop characters that the Codabar standard defines.
        /// </summary>
        public enum StartStopSymbol
        {
            A,
            B,
            C,
            D
        }

        public StartStopSymbol _startSymbol;
        public StartStopSymbol _stopSymbol;

        /// <summary>
        /// The attributes must actually be a BarcodeLineAttributes; any other ICodabarAttributes
        /// makes this cast throw.
        /// </summary>
        public CodabarLineNode(ICodabarAttributes barcodeAttributes, string data, StartStopSymbol startSymbol, StartStopSymbol stopSymbol)
            : base((BarcodeLineAttributes)barcodeAttributes, data)
        {
            _startSymbol = startSymbol;
            _stopSymbol = stopSymbol;
        }
    }
}
