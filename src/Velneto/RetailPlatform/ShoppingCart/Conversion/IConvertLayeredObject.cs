using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// A layer of a layered composite (its background, its graphics, texts and images) that adds itself to the order
    /// below the composite's business object.
    /// </summary>
    public interface IConvertLayeredObject
    {
        /// <summary>Adds the layer below <paramref name="layeredObj"/> (in <paramref name="relatedBO"/>, e.g. the product or image node).</summary>
        IBusinessObj AddLayeredObjectToOrder(IBusinessObj order, IBusinessObj relatedBO, IBusinessObj layeredObj, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>Forgets the business objects the last conversion cached (and, when asked, those of the objects the layer holds).</summary>
        void DumpCachedBOReferences(bool bForwardCallToUpstreamObjects);
    }
}
