namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's FulfillmentOptionsTypeFitOrFill.
    /// </summary>
    public enum FulfillmentOptionsTypeFitOrFill
    {
        Fit,
        Fill
    }
}
