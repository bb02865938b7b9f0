/*
 * Merges an IShoppingCart, tagged with a collection and workflow name; the config lookup suffix
 * defaults to null.
 */
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects
{
    public interface IMergeOrderData2
    {
        void MergeShoppingCart(IShoppingCart cartToMerge, string inputSourceCollectionName, string workflowName, string productIDConfigLookupSuffix = null);
    }
}
