using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An input of an artifact (e.g. a movie) that adds itself to the order below the artifact.
    /// </summary>
    public interface IConvertArtifactInput
    {
        /// <summary>
        /// Adds this input to <paramref name="artifact"/> in <paramref name="order"/> and returns the business object made for it.
        /// </summary>
        IBusinessObj AddArtifactInputToOrder(IBusinessObj order, IBusinessObj artifact, ICheckConversionCancellation check, out ConversionErrorType err);

        /// <summary>
        /// Forgets the business objects cached by AddArtifactInputToOrder (and, when <paramref name="bForwardCallToUpstreamObjects"/>, those of the objects it holds).
        /// </summary>
        void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects);
    }
}
