/*
 * Declares one surface for both product items and product instances. Items are created from an
 * input source, either from an existing item or from image edits. Products are created singly or
 * per source collection. Lookups return arrays keyed by product ID and workflow, by input source,
 * or by source collection. Purges run per workflow or per input source collection. A settable
 * session and setup helper are held alongside.
 */
using Velneto.PM.Common.Session;

using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductMgmt.
	/// </summary>
	public interface IProductMgmt {
		ISession				Session { get; set; }

		/// <summary>
		/// This is typed as the base IProductSetupHelper; IProductSetupHelper2 and
		/// IProductSetupHelper3 derive from it.
		/// </summary>
		IProductSetupHelper		ProductSetupHelper { get; set; }

		IProductItem			CreateItem( IProductItem itemToUse, IInputSource source, string productID, string productDestination, string workflowName, string[] clientSpecifiedEditsToRemove );
		IProductItem			CreateItem( ImageEdits imageEdits, IInputSource source, string productID, string productDestination, string workflowName, string[] clientSpecifiedEditsToRemove );
		void					DeleteItem( IProductItem itemToDelete );
		IProductItem[]			GetItems( string inputSourceCollectionName, string productID, string workflowName );
		IProductItem[]			GetAllUniqueProductItems();

		/// <summary>
		/// This is the GetItems overload without the input source collection name.
		/// </summary>
		IProductItem[]			GetItems( string productID, string workflowName );

		IProductInstance		CreateProduct( string productID, string destination, string mediaType, string workflowName );
		IProductInstance[]		CreateProducts( string productID, string destination, string mediaType, string workflowName, string sourceCollectionName );
		void					DeleteProduct( IProductInstance instanceToDelete );

		void					AddProduct( IProductInstance productInstance );
		void					RemoveProduct( IProductInstance instanceToRemove );
		void					InsertProduct( IProductInstance existingProduct, IProductInstance newProduct, bool insertAfter);
		IProductInstance[]		GetProducts( string productID, string workflowName );
		IProductInstance[]		GetProductsForSource( InputSourceIdentifier InputSourceID, string WorkflowName );
		IProductInstance[]		GetProductsForSourceCollection( string sourceCollectionName, string productID, string workflowName );
		IProductInstance[]		GetSelectedProducts();
		void					PurgeUnusedProducts( string workflowName );
		void					PurgeUnusedProductsUsingInputSources( string inputSourceCollectionName );
        string[]                SelectedOutputDestinations(string workflowName);
	}
}
