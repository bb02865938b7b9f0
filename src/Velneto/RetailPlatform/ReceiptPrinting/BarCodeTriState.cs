namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A barcode attribute that is on, off or left as the printer has it.</summary>
    public enum BarCodeTriState
    {
        FALSE,
        TRUE,
        DEFAULT
    }
}
