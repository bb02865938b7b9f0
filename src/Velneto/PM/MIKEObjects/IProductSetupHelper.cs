namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Optional helper for product setups.
	/// </summary>
	public interface IProductSetupHelper {
		void	ProductCreated( IProductInstance instance );
		void	ProductInputAdded( IProductInstance instance, IProductItem itemAdded );
		void	ProductInputRemoved( IProductInstance instance, IProductItem itemAdded );
		void	PrepareProductForOrder( IProductInstance instance );
		void	AdjustProduct( IProductInstance instance );
	}

	/// <summary>
	/// Adds a repricing and rerouting capability.
	/// </summary>
	public interface IProductSetupHelper2 : IProductSetupHelper {
		void	RerouteAndRepriceDisc(IProductInstance instance);
	}

	/// <summary>
	/// Product has just been added to the cart.
	/// </summary>
	public interface IProductSetupHelper3 : IProductSetupHelper2 {
		void	ProductAdded( IProductInstance instance );
	}
}
