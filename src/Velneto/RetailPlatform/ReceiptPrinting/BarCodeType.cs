namespace Velneto.RetailPlatform.ReceiptPrinting
{
    /// <summary>The barcode a line definition asks for; Undefined leaves it to the receipt settings.</summary>
    public enum BarCodeType
    {
        Undefined,
        UPCA,
        EAN13,
        ITF
    }
}
