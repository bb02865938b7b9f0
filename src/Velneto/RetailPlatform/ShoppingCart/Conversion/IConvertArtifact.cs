namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An artifact (an object made from several inputs, e.g. a generated movie or a layered composite) that adds its
    /// inputs to the order along with itself.
    /// </summary>
    public interface IConvertArtifact
    {
        /// <summary>The error the last conversion of the input at <paramref name="index"/> gave.</summary>
        ConversionErrorType GetLastConversionErrorForArtifactInput(int index);

        /// <summary>Forgets the business objects its inputs cached (and, when asked, those of the objects they hold).</summary>
        void DumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects);
    }
}
