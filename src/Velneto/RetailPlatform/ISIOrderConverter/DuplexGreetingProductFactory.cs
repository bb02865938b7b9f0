/*
 * Implements the product factory interface by creating a new DuplexGreetingProduct on every
 * NewProduct call.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
	public class DuplexGreetingProductFactory : IISIProductFactory
	{
		// Implement factory interface
		public IISIProduct NewProduct()
		{
			// Nothing is cached, so callers never share an instance.
			return new DuplexGreetingProduct();
		}
	}
}
