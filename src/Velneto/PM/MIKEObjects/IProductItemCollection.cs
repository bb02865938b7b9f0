/*
 * Declares an indexed collection of product items, reached by position or ProductItemIdentifier,
 * with add, remove, index lookup, positional insert and purge.
 */
namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductItemCollection.
	/// </summary>
	public interface IProductItemCollection {
		void			AddItem( IProductItem item );
		void			RemoveItem( IProductItem item );
		int				FindItemIndex( IProductItem itemToFind );
		void			InsertItem( IProductItem newitem, int index );
		int				NumberOfItems { get; }
		IProductItem	this[int index] { get; }
		IProductItem	this[ProductItemIdentifier itemID] { get; }
		void			PurgeUnusedProductItems();
	}

}
