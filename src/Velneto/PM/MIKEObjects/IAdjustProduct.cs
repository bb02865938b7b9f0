/*
 * Declares a single method that hands an implementer a product ID string.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IAdjustProduct
    {
        void AdjustProductID(string productID);
    }
}
