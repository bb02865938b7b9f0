namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A line of text, printed as its line definition's attributes say.</summary>
    public class TextLineNode : LineNodeBase
    {
        public TextLineAttributes _textLineAttributes;
        public string _text;

        public TextLineNode(TextLineAttributes textLineAttributes, string text)
        {
            _textLineAttributes = textLineAttributes;
            _text = text ?? string.Empty;
        }
    }
}
