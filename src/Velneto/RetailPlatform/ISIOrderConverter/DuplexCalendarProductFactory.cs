/*
 * Supplies a new DuplexCalendarProduct on every NewProduct call, so each caller of this
 * IISIProductFactory gets its own product instance.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public class DuplexCalendarProductFactory : IISIProductFactory
    {
        //=============================================
        //			       Public methods
        //=============================================

        public IISIProduct NewProduct()
        {
            return new DuplexCalendarProduct();
        }

    } // End of class
}
