using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface ICDIndexPrintsSupport
	/// </summary>
	public interface ICDIndexPrintsSupport
    {
		/// <summary>
		/// Returns a bool to indicate if the CD product supports index prints.
		/// </summary>
		bool CDProductSupportsIndexPrints { get;}
		/// <summary>
		/// gets or sets a bool that enables or disables index prints on the disk
		/// </summary>
		bool IndexPrintsForCDProductEnabled { get; set; }
		/// <summary>
		/// Retrieves the URN for the index prints product.
		/// </summary>
		string IndexPrintsProductID { get; }
		/// <summary>
		/// Gets or Sets the destination for the index prints product.
		/// </summary>
		string IndexPrintsProductDestination { get; set; }
		/// <summary>
		/// read only ModifierCollection for the index prints product
		/// </summary>
		IModifierCollection IndexPrintModifiers { get; }
		/// <summary>
		/// Sets an attribute for the product. The CD product object object maintains a 
		/// copy of the attribute and its value.
		/// </summary>
		/// <param name="attrName">Name of the attribute.</param>
		/// <param name="attrValue">Value of the attribute.</param>
		void IndexPrintProductSetAttribute(string attrName, object attrValue);

        object IndexPrintProductGetAttribute(string attrName);
    }
}
