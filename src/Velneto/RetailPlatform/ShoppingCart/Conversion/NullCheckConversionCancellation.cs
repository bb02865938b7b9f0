namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A conversion check that never cancels, for conversions made outside an order (archiving, previews).
    /// </summary>
    public class NullCheckConversionCancellation : ICheckConversionCancellation
    {
        /// <summary>Nothing to prepare.</summary>
        public void AboutToCheckForCancel(string boType, string identifyingInfo)
        {
        }

        /// <summary>Always false.</summary>
        public bool ConversionCancelled
        {
            get { return false; }
        }
    }
}
