namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A compound input (an image with its holes, texts and layers) that converts itself into a ROX product compound input.
    /// </summary>
    public interface IConvertToROXProductCompoundInput
    {
        /// <summary>
        /// Returns the ROX product compound input for this input.
        /// </summary>
        ROX.ProductCompoundInput ConvertToROXProductCompoundInput(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Forgets the ROX labels kept from the last conversion.
        /// </summary>
        void DumpROXLabels();
    }
}
