/*
 * Creates a new DVDProduct each time NewProduct is called.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DVDProductFactory : IISIProductFactory
    {
        public IISIProduct NewProduct()
        {
            return new DVDProduct();
        }
    }
}
