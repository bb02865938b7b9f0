namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>The attributes a Codabar barcode line is printed with (a barcode line's attributes).</summary>
    public interface ICodabarAttributes
    {
        BarCodeTriState DisplayHumanReadable { get; }
    }
}
