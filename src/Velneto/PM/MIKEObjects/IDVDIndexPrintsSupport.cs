using System;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface IDVDIndexPrintsSupport
	/// </summary>
	public interface IDVDIndexPrintsSupport
    {
		/// <summary>
		/// Returns a bool to indicate if the DVD product supports index prints.
		/// </summary>
		bool DVDProductSupportsIndexPrints { get;}
		/// <summary>
		/// gets or sets a bool that enables or disables index prints on the disk
		/// </summary>
		bool IndexPrintsForDVDProductEnabled { get; set; }
		/// <summary>
		/// Retrieves the URN for the index prints product.
		/// </summary>
		string DVDIndexPrintsProductID { get; }
		/// <summary>
		/// Gets or Sets the destination for the index prints product.
		/// </summary>
		string DVDIndexPrintsProductDestination { get; set; }
		/// <summary>
		/// adds an input to index prints
		/// </summary>
		/// <param name="inputToAdd"></param>
		void AddIndexPrintInput(IProductItem inputToAdd);
		/// <summary>
		/// removes an input to index prints.
		/// </summary>
		/// <param name="inputToRemove"></param>
		void RemoveIndexPrintInput(IProductItem inputToRemove);
		/// <summary>
		/// Returns the current number of index prints inputs.
		/// </summary>
		int CurrentNumberOfIndexPrintInputs { get;}
        /// <summary>
        /// Returns the IProductItems that are the index print inputs for the product.
        /// </summary>
        /// <returns>Array of IProductItems that are the index print inputs.</returns>
		IProductItem[] IndexPrintInputs();
        /// <summary>
        /// read-only ModifierCollection for the index prints product
        /// </summary>
        IModifierCollection DVDIndexPrintModifiers { get; }
        /// <summary>
        /// Sets an attribute for the product. The DVD product object maintains a 
        /// copy of the attribute and its value.
        /// </summary>
        /// <param name="attrName">Name of the attribute.</param>
        /// <param name="attrValue">Value of the attribute.</param>
        void DVDIndexPrintProductSetAttribute(string attrName, object attrValue);

        object DVDIndexPrintProductGetAttribute(string attrName);
    }
}
