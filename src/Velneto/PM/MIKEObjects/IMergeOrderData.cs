using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// interface IMergeOrderData
    /// </summary>
    public interface IMergeOrderData
    {
        /// <summary>
        /// Merge shopping cart: convert cart to instances and add to collection.
        /// </summary>
        /// <param name="cartToMerge">A shopping cart that contains products that need to be merged/converted.</param>
        /// <param name="inputSourceCollectionName">Name of the Input source collection to use when converting products.</param>
        /// <param name="workflowName">Name of the workflow to use when converting.</param>
        /// <remarks>You should call RemoveProductsInError method of the IOrderMgmt
        /// object after merging is complete.</remarks>
        void MergeShoppingCart(IShoppingCart cartToMerge, string inputSourceCollectionName, string workflowName);
    }
}
