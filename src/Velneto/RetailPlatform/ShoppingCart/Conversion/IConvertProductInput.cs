using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An input of a product (image, edits, specialty product...) that adds itself to an order as a product input.
    /// </summary>
    public interface IConvertProductInput
    {
        /// <summary>
        /// Adds this input to <paramref name="product"/> in <paramref name="order"/> and returns the business object made for it.
        /// </summary>
        IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Forgets the input business objects kept from the last conversion.
        /// </summary>
        void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects);
    }
}
