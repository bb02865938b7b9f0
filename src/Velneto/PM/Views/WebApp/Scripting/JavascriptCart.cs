/*
 * Keeps a list of script-facing products tied to one order. CreateProduct adds each new product to
 * the order before listing it, and RemoveProduct takes it from the list and then from the order,
 * so list and order change together.
 */
using System.Linq;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System;
namespace Velneto.PM.Views.WebApp.Scripting
{
    public class JavascriptCart : Velneto.RetailPlatform.ShoppingCart.ShoppingCart, IJavascriptCart
    {
        protected System.Threading.CancellationTokenSource _cancelCommit;
        protected List<IJavascriptProduct> _products = new List<IJavascriptProduct>();

        public JavascriptCart(IBusinessObj order)
            : base()
        {
            this.Order = order;
        }

        public IBusinessObj Order
        { get; private set; }
        public ReadOnlyCollection<IJavascriptProduct> Products
        {
            get { return this._products.AsReadOnly(); }
        }
        /// <summary>
        /// False on an empty list; otherwise true when any product has a quantity above zero, so
        /// products left at zero do not count.
        /// </summary>
        public bool HasProductsToFulfill
        {
            get
            {
                if (0 < this._products.Count)
                {
                    return this._products.Any(p => 0 < p.Quantity);
                }
                return false;
            }
        }

        public IJavascriptProduct CreateProduct()
        {
            IJavascriptProduct newProduct = new JavascriptProduct();
            newProduct.AddToOrder(this.Order);
            this._products.Add(newProduct);
            return newProduct;
        }
        public IJavascriptProduct GetProduct(int uid)
        {
            // Returns null when no product has this ID; with duplicate IDs, the first one added
            // wins.
            return this._products.FirstOrDefault(p => p.ID == uid);
        }
        public void RemoveProduct(IJavascriptProduct product)
        {
            this._products.Remove(product);
            ((IConvertObject)product).RemoveObjectFromOrder();
        }
    }
}
