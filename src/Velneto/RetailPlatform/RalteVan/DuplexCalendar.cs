/*
 * Defines a calendar product whose construction and initialization come entirely from
 * MultiPageProduct, with no checks of its own.
 */
namespace Velneto.RetailPlatform.RalteVan
{
    using Velneto.RetailPlatform.ShoppingCart;

    class DuplexCalendar : MultiPageProduct
    {
        public DuplexCalendar()
        {
        }

        public DuplexCalendar(string strProductID, string strDestination, int nPages)
            : base(strProductID, strDestination, nPages)
        {
        }

        public override bool Init(string strFolder)
        {
            // Init reports success exactly when the base initialization does.
            if (!base.Init(strFolder))
                return false;

            return true;
        }
    }
}
