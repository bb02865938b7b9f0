/*
 * Creates a new PhotoBookProduct each time NewProduct is called.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class PhotoBookProductFactory : IISIProductFactory
    {
        public IISIProduct NewProduct()
        {
            return new PhotoBookProduct();
        }
    }
}
