namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that converts itself into its ROX (retail order XML) object.
    /// </summary>
    public interface IConvertToROXObject
    {
        /// <summary>
        /// Returns the ROX object for this object; an object already converted in this order returns a reference to its label.
        /// </summary>
        object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Forgets the ROX labels kept from the last conversion.
        /// </summary>
        void DumpROXLabels();
    }
}
