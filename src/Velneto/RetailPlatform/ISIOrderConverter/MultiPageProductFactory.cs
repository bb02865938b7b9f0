/*
 * Supplies a new MultiPageProduct on every NewProduct call, so each order line handled through
 * this IISIProductFactory gets its own bundle product.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class MultiPageProductFactory : IISIProductFactory
    {
        //=============================================
        //			       Public methods
        //=============================================

        //--------------------------------------------------------
        public IISIProduct NewProduct()
        {
            return new MultiPageProduct();
        }

    } // End of class
}
