using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// The ProductItem Mgmt supports the creation of a new ProductItem 
    /// </summary>
    public interface IProductItemMgmt
    {

        /// <summary>
        /// CreateItem creates a productItem and returns it.
        /// </summary>
        /// <param name="productEdits"></param>
        /// <param name="source"></param>
        /// <param name="productID"></param>
        /// <param name="productDestination"></param>
        /// <param name="workflowName"></param>
        /// <param name="clientSpecifiedEditsToRemove"></param>
        /// <returns></returns>
        IProductItem CreateItem(ProductEdits productEdits, IInputSource source, string productID,
            string productDestination, string workflowName, string[] clientSpecifiedEditsToRemove);

    }
}
