namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>A text attribute that is on, off or left as the printer has it.</summary>
    public enum TextTriState
    {
        FALSE,
        TRUE,
        DEFAULT
    }
}
