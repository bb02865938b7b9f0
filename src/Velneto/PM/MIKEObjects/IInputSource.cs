using System.Collections;
using Velneto.RetailPlatform.Input;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;


namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Interface IInputSource defines the methods and properties of an InputSource used by MIKE.
	/// An InputSource is a class that takes an Source object from Capture and associates it with
	/// a product name. It also keeps track of ProductItem objects whose metadata was produced from the 
	/// the Source object. An InputSource may be re-used for more than one ProductItem if the 
	/// inputs are allowed to be re-used by the capture client.
	/// </summary>
	public interface IInputSource
    {
		/// <summary>
		/// Get the InputSourceIdentifier.
		/// </summary>
		InputSourceIdentifier Identifier { get; }
		/// <summary>
		/// Get a reference to the Source in the InputSource
		/// </summary>
		ISource Source { get; }
		/// <summary>
		/// Get the session reference associated with the InputSource.
		/// </summary>
		ISession Session { get; }
		/// <summary>
		/// Get the workflow name associated with the InputSource.
		/// </summary>
		string WorkflowName { get; }
		/// <summary>
		/// Get the collection name associate with the inputsource.
		/// </summary>
		string CollectionName { get; }
		/// <summary>
		/// Get the Reuse flag value.
		/// </summary>
		bool AllowReuse { get; }
		/// <summary>
		/// Get the creation Timestamp.
		/// </summary>
		long Timestamp { get; }
		/// <summary>
		/// Add the ProductItemIdentifier to the InputSource object.
		/// </summary>
		/// <param name="itemID"></param>
		void AddProductItemID(ProductItemIdentifier itemID);
		/// <summary>
		/// Remove the ProductItemIdentifier from the InputSource object.
		/// </summary>
		/// <param name="itemID"></param>
		void RemoveProductItemID(ProductItemIdentifier itemID);
		/// <summary>
		/// Get the number of ProductItemIdentifers
		/// </summary>
		int NumberOfProductItems { get; }
		/// <summary>
		/// Get the ProductItemIdentifier at index
		/// </summary>
		ProductItemIdentifier this [int index] { get;}
        /// <summary>
        /// Retrieves the product items (metadata) for the input source. Should be used
        /// instead of the indexer when a client would prefer to use an IProductItem rather
        /// than an IProductItemIndentifier.
        /// </summary>
        /// <returns></returns>
		IProductItem[] GetProductItems();
        /// <summary>
        /// Get the number of product items associated with the input source.
        /// </summary>
        int ProductItems { get; }
        /// <summary>
        /// Set up to get the most recently edited product item associated with
        /// the input source.
        /// </summary>
        /// <returns>Product item that was edited last.</returns>
        /// <remarks>The client should use the Get method of the IProductItemMgmt object to get the 
        /// IProductItem associated with the return value.</remarks>
        IProductItem MostRecentlyEditedProductItem();
        /// <summary>
        /// Delete the file that was placed with this input source
        /// </summary>
		void DeleteCopiedInputSourceFile();
		/// <summary>
		/// Returns a Hashtable that clients can use to store data associated with the
		/// InputSource.
		/// </summary>
		Hashtable ClientData { get;}

    }
}
