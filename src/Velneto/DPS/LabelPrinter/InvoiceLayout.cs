namespace Velneto.DPS.LabelPrinter
{
    /// <summary>
    /// Enumeration of allowable layouts
    /// </summary>
    public enum InvoiceLayout
    {
        None,
        StandardTruncate,
        StandardFull,
        Net2RetailWithPrices,
        Net2RetailWithoutPrices,
        OneItemPerLabel
    }
}
