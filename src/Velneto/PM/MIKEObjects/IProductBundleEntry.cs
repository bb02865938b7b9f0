/*
 * Declares one entry of an IProductBundle: the product it covers, a settable link back to its
 * bundle, settable product info, a settable maximum quantity beside a read-only current quantity,
 * and methods that take a product instance.
 */
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductBundleEntry.
	/// </summary>
	public interface IProductBundleEntry {

		// Properties
		string					ProductID { get; }
		string					ProductDestination{ get; }
		string					ProductMediaType { get; }
		string					Workflow { get; }
		ISession				Session { get; }
		IProductBundle			AssociatedProductBundle{ get; set; }
		IProductInfo			ProductInfoForBundle { get; set; }
		/// <summary>
		/// Nothing in the interface ties this cap to the current quantity below.
		/// </summary>
		int						MaximumProductQuantityInBundle { get; set; }
		int						CurrentProductQuantityInBundle { get; }

		// Methods
		IProductInstance[] ProductsInBundleEntry();
		void			ProductQuantityChanged( IProductInstance product );
		void			ProductAddedAudit( IProductInstance product );
		void			ProductRemovedAudit( IProductInstance product );
	}
}
