/*
 * Builds the pricing calculator's order lines from a shopping cart. Both filter overloads end in
 * the predicate overload, which clears the lines and then adds one product line for each cart
 * product the product predicate accepts and one charge line for each charge the charge predicate
 * accepts.
 */
namespace Velneto.RetailPlatform.Pricing
{
    using System;
    using System.Collections.Generic;
    using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.ShoppingCart.Discount;

    /// <summary>
    /// Gives the pricing calculator the order that stands in a shopping cart: the cart's products, filtered by a
    /// list of product identifiers (ProductTag) included or excluded as eFilterType says, or by a predicate (the
    /// discounts), and its charges.
    /// </summary>
    public class ShoppingCartOrderAccessor : OrderLinesPricingAccessor, ICartOrderSelectionForDiscounts
    {
        public void InitFromOrder(IShoppingCart shoppingCart)
        {
            // With eFilterType.None and a null list, the predicate below returns true for every
            // product.
            InitFromOrder(shoppingCart, eFilterType.None, null);
        }

        public void InitFromOrder(IShoppingCart shoppingCart, eFilterType filterMode, List<string> productFilter)
        {
            InitFromOrder(shoppingCart, product =>
            {
                bool inFilter = productFilter != null && productFilter.Contains(((IProductInfo)product).ProductTag);
                // Include keeps only listed tags, Exclude drops listed tags, and any other mode
                // keeps everything. With a null list, Include prices nothing because inFilter is
                // always false, while Exclude prices every product.
                return filterMode == eFilterType.Include ? inFilter : filterMode != eFilterType.Exclude || !inFilter;
            }, null, false);
        }

        public void InitFromOrder(IShoppingCart shoppingCart, Predicate<IShoppingCartItem> productGetsPricedPredicate,
            Predicate<Charge> chargeGetsPricedPredicate, bool updateDiscounts)
        {
            // Lines from an earlier call are cleared first, so calling this again on the same
            // accessor does not add to the old lines.
            ClearLines();
            for (int i = 0; i < shoppingCart.NumberOfProducts; i++)
            {
                IProductInfo product = shoppingCart[i];
                // Empty cart slots are skipped. A null predicate prices every product.
                if (product == null || (productGetsPricedPredicate != null && !productGetsPricedPredicate(product)))
                    continue;
                // A product with no ServiceLevel attribute gets level 0. Otherwise the value is
                // converted, so an attribute of "2" gives 2.
                object level = product.GetAttribute("ServiceLevel");
                // i is the cart's own index, not a count of added lines, so products filtered out
                // above leave gaps in the indices passed on.
                AddProduct(product.ProductTag, product.ProductDestinationTag, level == null ? 0 : Convert.ToInt32(level), i, product.NumberOfCopies);
            }
            for (int i = 0; i < shoppingCart.NumberOfCharges; i++)
            {
                Charge charge = shoppingCart.Charges[i];
                // A null charge predicate prices every charge.
                if (chargeGetsPricedPredicate == null || chargeGetsPricedPredicate(charge))
                    AddCharge(charge.ChargeTag, charge.ChargeDestinationTag, i, charge.NumberOfCopies);
            }
        }
    }
}
