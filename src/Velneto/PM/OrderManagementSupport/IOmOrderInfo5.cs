/*
 * Extends IOmOrderInfo4 with one boolean query, AnyUSBProducts.
 */
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.OrderManagementSupport
{
    public interface IOmOrderInfo5 : IOmOrderInfo4
    {
        bool AnyUSBProducts();
    }
}
