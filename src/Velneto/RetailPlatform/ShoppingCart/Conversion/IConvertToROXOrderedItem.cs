namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An item of the shopping cart (a product, a photo book...) that converts itself into the ROX ordered item the
    /// order lists it under.
    /// </summary>
    public interface IConvertToROXOrderedItem
    {
        /// <summary>
        /// Returns the ROX ordered item for this item of <paramref name="order"/>, its objects written into <paramref name="sessionData"/>.
        /// </summary>
        ROX.OrderedItem ConvertToROXOrderedItem(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err);
    }
}
