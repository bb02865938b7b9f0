using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// interface IMultiPageProductInstance
	/// </summary>
	public interface IMultiPageProductInstance : IProductInstance
    {
		/// <summary>
		/// Get the number of pages in the Product.
		/// </summary>
		int NumberofPagesInProduct { get; }
		/// <summary>
		/// Get/Set the current page index
		/// </summary>
		int CurrentPageIndex { get; set; }
        /// <summary>
        /// Gets the ProductInfo object for the current product page.
        /// This will throw an exception if the index is the cart.
        /// </summary>
		IProductInfo GetPage();
		/// <summary>
		/// BioNugget, each page should not have more than a certain amount of inputs
		/// </summary>
		int MaxItemsPerPage { get; set; }
		/// <summary>
		/// Is the current page full according to the BioNugget, -1 = no limit.
		/// </summary>
		bool IsPageFull { get; }
		/// <summary>
		/// Is the product instance empty
		/// </summary>
		bool IsEmpty { get; }


		/// <summary>
		/// Adds a page with the speciifcTag of PRODUCT_TAG, see AddPage(string specificTag) For more info.
		/// </summary>
		int AddPage();
		
		/// <summary>
		/// Adds a page with the specified product tag.
		/// </summary>
		int AddPage(string specificProductTag);
		int InsertPageAt(int index);
	    int InsertPageAt(int index, string specificProductTag);
		int InsertPageAt(int index, string specificProductTag, bool forceIntoBundle);
		int AddPage(string specificProductTag, bool forceIntoBundle);
	    void Trim();
		void RemovePageAt(int index);

	    void AddProductItemToCurrentPage(IProductItem item);

		void AddProductItemToPage(int pageIndex, IProductItem item);

		/// <summary>
		/// Inserts the ProductItem into the PageInfo sub level specified. Used after ContainerSetup(false) for the PageInfo.
		/// Does not preserve the size and layout of the products image component.
		/// </summary>
		void InsertProductItemIntoPage(int pageIndex, int inputIndex, IProductItem item);
		/// <summary>
		/// Removes a ProductItem from the PageInfo sub level specified. Used after ContainerSetup(false) for the PageInfo.
		/// Does not preserve the size and layout of the products image component.
		/// </summary>
		void RemoveProductItemFromPage(int pageIndex, int inputIndex, bool bLeaveHole);
		/// <summary>
		/// not preseving the size and layout of the products image component- used after contianerSpecSetup() is called for the PageInfo specifed.
		/// </summary>
		void RemoveProductItemFromPage(int pageIndex, IProductItem item);
		/// <summary>
		/// used after contianerSpecSetup() is called for the PageInfo specifed.
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="inputIndex"></param>
		/// <returns></returns>
		IProductItem ProductItemAt(int pageIndex, int inputIndex);

		void UpdateForCart();

	    void AddProductInfoToCart(int index);

		/// <summary>
		/// Get all the ProductItems registered with a PageInfo at a specific index, use only 
		/// after contianerSpecSetup() is called for the PageInfo specifed.----- BY DESIGN ONLY WORKS FOR THE CURRENT PAGE
		/// </summary>
		/// <returns></returns>
		IProductItem[] GetProductItemsForCurrentPage();
	    /// <summary>
	    /// used after contianerSpecSetup() is called for the PageInfo specifed.------ BY DESIGN, USE WITH OUTPUT VALUE OF AddPage or InsertPageAt
	    /// </summary>
	    /// <param name="pageIndex"></param>
	    /// <returns></returns>
	    IProductItem[] GetProductItemsForPage(int pageIndex);

		// only setting in the page itself
		void SetAttributeForCurrentPage(string attrName, object attrValue);
		void SetAttributeAtPage(int page, string attrName, object attrValue);
		object GetAttributeAtPage(int page, string attrName);

	    void SetMaxItems(int val);
	    int MaxProductsInOrder{ get; }

		/// <summary>
		/// allows one to get a ref to the orig file to mess with
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		IEditImage GetEditableProduct(int pageIndex);
		void SetSpecFileNameForPage(int pageIndex, string filename, bool refcountit);

		/// <summary>
		/// allows one to specify a textedit helper in the PageInfo.ProductImage for customizing something
		/// perhaps of interest, not used in itself
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="textEditHelper"></param>
		void SetTextEditHelperForPage(int pageIndex, IImageEditHelper textEditHelper);
		IImageEditHelper GetTextEditHelperForPage(int pageIndex);
    }

	/// <summary>
	/// Extended multipage to include some more global attribute stuff
	/// </summary>
	public interface IMultiPageProductInstance2 : IMultiPageProductInstance
	{
		/// <summary>
		/// applies the attribute to the masterspec for the product
		/// </summary>
		void SetGlobalAttribute(string attributeName, object attributeValue); //update the attribute for anyone with a cached OldProductImageSpec (ref)
		/// <summary>
		/// gets the attribute off the masterspec for the product (gives non-references so user cannot directly modify)
		/// </summary>
		object GetGlobalAttribute(string attributeName);   //get the attribute from masterspec
		/// <summary>
		/// modifier that is bound with this job no matter how many changes it go through or undergo (bind them here to make for constant)
		/// </summary>
		void SetModifierGlobally(string modifier);
	}

	/// <summary>
	/// More Specific support for MultiPage extends IMultiPageProductInstance2, implemnted by masterFileProduct
	///  and it is required that all implementers properly implement the flow for the new setup mechanism
	///  used by photobooks and greeting cards (they bind to the pg index to mean showGenericAppDrivenProduct).
	/// </summary>
	public interface IMultiPageProductInstance3 : IMultiPageProductInstance2
	{
		void SetFinishingInstructions(string localizedName, string localizedValue);
	}

	/// <summary>
	/// For multipage products w/page individual page configuration, in addition to associating input cardinals it now supports the layout feartures for a page.
	/// </summary>
	public interface IMultiPageProductInstance4 : IMultiPageProductInstance3
	{
		void MovePage(int fromIndex, int toIndex);
		int InsertCoverPage();	// inserting a cover page triggers rebalancing
	}
}
