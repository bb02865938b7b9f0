namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderType.
    /// </summary>
    public enum OrderType
    {
        Product,
        reorder
    }
}
