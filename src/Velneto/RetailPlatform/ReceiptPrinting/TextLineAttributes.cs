namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>How the text lines of a line definition look: their format (String.Format style) and font.</summary>
    public class TextLineAttributes
    {
        public string _format = "{0}";
        public float _fontSize;
        public float _charWidth;
        public float _verticalScaling;
        public TextTriState _reverseText = TextTriState.FALSE;
        public Orientation _orientation = Orientation.PORTRAIT;
    }
}
