/*
 * Holds an order and its products for web app script. Products are created, looked up and removed
 * through the cart.
 */
using System.Collections.ObjectModel;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.WebApp.Scripting
{
    public interface IJavascriptCart
    {
        IBusinessObj Order { get; }

        ReadOnlyCollection<IJavascriptProduct> Products { get; }

        bool HasProductsToFulfill { get; }

        IJavascriptProduct CreateProduct();

        /// <summary>
        /// The int identifier matches the type of IJavascriptProduct.ID.
        /// </summary>
        IJavascriptProduct GetProduct(int uid);

        void RemoveProduct(IJavascriptProduct product);
    }
}
