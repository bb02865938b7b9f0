/*
 * Declares creating, deleting and listing bundles. Creation takes the five strings that each
 * IProductBundle exposes as properties.
 */
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.MIKEObjects {
	public interface IProductBundleMgmt {
		IProductBundle	CreateProductBundle( string bundleName, string productID, string productDestination, string mediaType, string workflowName );
		void			DeleteProductBundle( IProductBundle bundleToDelete );
		IProductBundle[] GetProductBundles();
	}

}
