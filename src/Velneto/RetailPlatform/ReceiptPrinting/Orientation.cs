namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>Which way a text line is printed.</summary>
    public enum Orientation
    {
        PORTRAIT,
        LANDSCAPE
    }
}
