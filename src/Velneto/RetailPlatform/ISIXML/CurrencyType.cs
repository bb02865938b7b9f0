namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's CurrencyType.
    /// </summary>
    public enum CurrencyType
    {
        USD,
        CAD,
        EUR,
        GBP
    }
}
