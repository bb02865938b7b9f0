/*
 * Declares a named bundle described by product ID, destination, media type and workflow strings.
 * It holds an array of IProductBundleEntry objects that can be added and removed, and has three
 * further methods that take a product instance or a bundle entry.
 */
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;


namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IProductBundle.
	/// </summary>
	public interface IProductBundle {

		// Properties
		string	BundleName { get; }
		string	ProductID { get; }
		string	ProductDestination{ get; }
		string	ProductMediaType { get; }
		string	Workflow { get; }
		ISession Session { get; }
		/// <summary>
		/// This is the only settable property here; the rest are read-only.
		/// </summary>
		bool	BundleEnabled { get; set; }

		// Methods
		IProductBundleEntry[] BundleEntries();
		void AddBundleEntry( IProductBundleEntry newBundleEntry );
		void RemoveBundleEntry( IProductBundleEntry bundleEntryToRemove );

		void			ProductAdded( IProductInstance product );
		void			ProductRemoved( IProductInstance product );
		void			ProductBundleModified( IProductBundleEntry productBundleEntry );
	}
}
