/*
 * Pairs one product-info page with the product items added for it, kept in insertion order in a
 * serializable holder nested in the multi-page product instance.
 */
using System;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;
using System.Collections;

namespace Velneto.PM.MIKEObjects
{
	public partial class MultiPageProductInstance
	{
		[Serializable]
		public class MultiPageProdInfo
		{
			#region Class data members
			private IProductInfo _page;
			private ArrayList _productItems;
			#endregion Class data members
			#region Constructor
			public MultiPageProdInfo(IProductInfo pi)
			{
				_page = pi;
				_productItems = new ArrayList();
			}
			#endregion Constructor

			#region Properties

			public IProductInfo Page
			{
				get
				{
					return _page;
				}
				set
				{
					_page = value;
				}
			}

			/// <summary>
			/// Returns the live list rather than a copy, so callers see and can change the same
			/// items.
			/// </summary>
			public ArrayList Items
			{
				get
				{
					return _productItems;
				}
			}
			#endregion Properties

			public void AddProductItem(IProductItem product)
			{
				_productItems.Add(product);
			}

			/// <summary>
			/// Clears the items but keeps the page and the same list instance.
			/// </summary>
			public void RemoveAllProducts()
			{
				_productItems.Clear();
			}
		}
	}
}
