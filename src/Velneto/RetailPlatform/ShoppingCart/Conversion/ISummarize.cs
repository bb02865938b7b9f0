namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that describes itself in text, for the log.
    /// </summary>
    public interface ISummarize
    {
        /// <summary>
        /// The summary of this object, each line indented by <paramref name="indentCount"/> spaces.
        /// </summary>
        string GetSummary(int indentCount);
    }
}
