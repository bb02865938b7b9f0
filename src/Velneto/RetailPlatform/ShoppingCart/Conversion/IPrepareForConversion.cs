using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A shopping cart object that has work to do on the order before it is converted.
    /// </summary>
    public interface IPrepareForConversion
    {
        /// <summary>
        /// Prepares this object for the conversion of <paramref name="order"/>; returns the business object it prepared, if any.
        /// </summary>
        IBusinessObj PrepareForConversion(IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err);
    }
}
