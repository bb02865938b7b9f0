/*
 * Creates a new PDFProduct each time NewProduct is called.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class PDFProductFactory : IISIProductFactory
    {
        public IISIProduct NewProduct()
        {
            return new PDFProduct();
        }
    }
}
