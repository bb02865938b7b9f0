using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that adds itself to an order made of business objects.
    /// </summary>
    public interface IConvertObject
    {
        /// <summary>
        /// Adds this object to <paramref name="order"/> below <paramref name="relatedObject"/> and returns the business object made for it.
        /// </summary>
        IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Removes what the last AddObjectToOrder added.
        /// </summary>
        void RemoveObjectFromOrder();

        /// <summary>
        /// Forgets the business objects kept from the last conversion (and, if asked, makes the objects it holds forget theirs).
        /// </summary>
        void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects);

        /// <summary>
        /// The error of the last conversion.
        /// </summary>
        ConversionErrorType LastConversionError { get; }
    }
}
