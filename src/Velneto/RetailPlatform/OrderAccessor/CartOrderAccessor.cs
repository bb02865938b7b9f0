using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.OrderAccessor
{
    /// <summary>
    /// The order in a shopping cart, read through IOrderAccessor.
    /// </summary>
    public class CartOrderAccessor : IOrderAccessor
    {
        private readonly IShoppingCart _cart;

        public CartOrderAccessor(IShoppingCart cart)
        {
            _cart = cart;
        }

        public object GetAttribute(string name)
        {
            if (string.Equals(name, "orderid", StringComparison.OrdinalIgnoreCase))
                return _cart.OrderID;
            return _cart.GetAttribute(name);
        }

        public List<IProductAccessor> ProductAccessors
        {
            get
            {
                List<IProductAccessor> products = new List<IProductAccessor>();
                for (int i = 0; i < _cart.NumberOfProducts; i++)
                    products.Add(new CartProductAccessor(_cart[i]));
                return products;
            }
        }

        private class CartProductAccessor : IProductAccessor
        {
            private readonly IProductInfo _product;

            public CartProductAccessor(IProductInfo product)
            {
                _product = product;
            }

            public string ProductIdentifier { get { return _product.ProductTag; } }
            public string Destination { get { return _product.ProductDestinationTag; } }
        }
    }
}
