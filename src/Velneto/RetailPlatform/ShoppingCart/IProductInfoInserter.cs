/*
 * Declares one call that takes an IProductInfo and returns a bool.
 */
namespace Velneto.RetailPlatform.ShoppingCart
{
    public interface IProductInfoInserter
    {
        bool Insert(IProductInfo pi);
    }
}
