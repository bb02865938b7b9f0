namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A product input that converts itself into the ROX product input of <c>product</c>.
    /// </summary>
    public interface IConvertToROXProductInput
    {
        /// <summary>
        /// Returns the ROX product input for this input of <paramref name="product"/>.
        /// </summary>
        ROX.ProductInput ConvertToROXProductInput(ROX.Order order, ROX.Product product, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Forgets the ROX labels kept from the last conversion.
        /// </summary>
        void DumpROXLabels();
    }
}
