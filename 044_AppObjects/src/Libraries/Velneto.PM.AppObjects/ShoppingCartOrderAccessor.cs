namespace Velneto.RetailPlatform.Pricing
{
    using System.Collections.Generic;
    using Velneto.RetailPlatform.ShoppingCart;

    /// <summary>
    /// Gives the pricing calculator the order that stands in a shopping cart: the cart's products,
    /// filtered by a list of product identifiers (ProductTag) included or excluded as eFilterType says.
    /// </summary>
    public class ShoppingCartOrderAccessor
    {
        private IShoppingCart mShoppingCart = null;
        private List<IProductInfo> mProducts = new List<IProductInfo>();

        public void InitFromOrder(IShoppingCart shoppingCart)
        {
            InitFromOrder(shoppingCart, eFilterType.None, null);
        }

        public void InitFromOrder(IShoppingCart shoppingCart, eFilterType filterMode, List<string> productFilter)
        {
            mShoppingCart = shoppingCart;
            mProducts.Clear();
            for (int i = 0; i < shoppingCart.NumberOfProducts; i++)
            {
                IProductInfo product = shoppingCart[i];
                bool inFilter = productFilter != null && productFilter.Contains(product.ProductTag);
                if (filterMode == eFilterType.Include && !inFilter)
                    continue;
                if (filterMode == eFilterType.Exclude && inFilter)
                    continue;
                mProducts.Add(product);
            }
        }

        /// <summary>The cart's products are priced from their priceable item objects.</summary>
        public tagOrderPricingMechanism OrderPricingMechanism
        {
            get { return tagOrderPricingMechanism.ORDER_PRICING_MECHANISM_OBJECTS; }
        }
    }
}
