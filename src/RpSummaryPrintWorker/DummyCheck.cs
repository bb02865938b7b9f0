using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace RpSummaryPrintWorker
{
    /// <summary>
    /// The conversion check the summary print worker hands to the products and inputs it adds to an order: the
    /// worker runs to its end, so the conversion is never cancelled.
    /// </summary>
    public class DummyCheck : ICheckConversionCancellation
    {
        public void AboutToCheckForCancel(string boType, string identifyingInfo)
        {
        }

        public bool ConversionCancelled
        {
            get { return false; }
        }
    }
}
