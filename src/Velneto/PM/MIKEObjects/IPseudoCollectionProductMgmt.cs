namespace Velneto.PM.MIKEObjects
{

    /// <summary>
    /// This interface defines methods required to treat an iteration of a Selected Set for a product as though it were a collection.
    /// These methods add or remove items as opposed to appending them to the end of the collection and should be used ONLY by items added to products via Selected Sets.
    /// </summary>
    public interface IPseudoCollectionProductMgmt
    {
        /// <summary>
        /// Returns productItem(s) associated with the selected set.
        /// </summary>
        /// <param name="selectedSetID"></param>
        /// <param name="productID"></param>		    
        /// <param name="workflowName"></param>
        /// <param name="onlyIncludeOriginalItem"></param>
        /// <returns></returns>        
        IProductItem[] GetItemsForSelectedSet( SelectedSetIdentifier selectedSetID, string productID, string workflowName, bool onlyIncludeOriginalItem );

        /// <summary>
        /// Creates instances of products for set and adds them to <see cref="IProductMgmt.CreateProduct"/>.
        /// </summary>
        /// <param name="selectedSetID"></param>
        /// <param name="productID"></param>
        /// <param name="destination"></param>
        /// <param name="mediaType"></param>
        /// <param name="workflowName"></param>
        /// <returns></returns>
        IProductInstance[] CreateProductsForSelectedSet( SelectedSetIdentifier selectedSetID, string productID, string destination, string mediaType, string workflowName );

        /// <summary>
        /// Retrieves instances of products for the selected set.
        /// </summary>
        /// <param name="selectedSetID"></param>
        /// <param name="productID"></param>
        /// <param name="workflowName"></param>
        /// <returns></returns>
        IProductInstance[] GetProductsForSelectedSet( SelectedSetIdentifier selectedSetID, string productID, string workflowName );
    }
}
