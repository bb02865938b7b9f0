/*
 * Declares a bundle quantity, set together with an IProductInfo but read back alone, and a
 * settable link to an IProductBundleEntry.
 */
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductBundleSupport.
	/// </summary>
	public interface IProductBundleSupport {
		void SetQuantityInBundle( IProductInfo bundleProdInfo, int quantityInBundle );
		int GetQuantityInBundle();

		IProductBundleEntry ProductBundleEntryForProduct {
			get; set;
		}
	}

}
