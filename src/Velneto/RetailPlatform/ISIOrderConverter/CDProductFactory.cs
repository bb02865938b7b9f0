/*
 * Factory whose NewProduct returns a new CDProduct each time it is called.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
        public class CDProductFactory : IISIProductFactory
        {
                public IISIProduct NewProduct()
                {
                        return new CDProduct();
                }
        }
}
