namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An image input that converts itself into a ROX product input image.
    /// </summary>
    public interface IConvertToROXProductInputImage
    {
        /// <summary>
        /// Returns the ROX product input image for this input.
        /// </summary>
        ROX.ProductInputImage ConvertToROXProductInputImage(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);
        void DumpROXLabels();
    }
}
