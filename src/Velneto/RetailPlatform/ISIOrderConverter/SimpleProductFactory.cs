/*
 * Creates a new SimpleProduct each time NewProduct is called, with no setup.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class SimpleProductFactory : IISIProductFactory
    {
        public SimpleProductFactory()
        { }

        public IISIProduct NewProduct()
        {
            return new SimpleProduct();
        }
    }
}
