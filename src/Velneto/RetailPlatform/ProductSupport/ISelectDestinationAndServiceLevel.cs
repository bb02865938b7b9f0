/*
 * Contract for choosing a destination and service level for a product.
 */
namespace Velneto.RetailPlatform.ProductSupport
{
    public interface ISelectDestinationAndServiceLevel
    {
        /// <summary>
        /// Implementations must assign both out values, even when returning false.
        /// </summary>
        bool SelectDestinationAndServiceLevel(string productIdentifier, out string destination, out int serviceLevel);
    }
}
