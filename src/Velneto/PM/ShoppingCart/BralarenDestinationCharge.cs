/*
 * Decides whether one tagged charge belongs in the cart's charge collection, based on which
 * configured destinations cart items reference and which product identifiers are present. The
 * constructor fixes the destination list and, through the helper, the products each destination
 * charges for. UpdateCharges then rescans these against the cart's reference-count tables on every
 * call and adds or removes the charge. The charge is added with quantity 1 however many items
 * match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ShoppingCart
{
    public interface IBralarenDestinationCharge
    {
        void UpdateCharges(ChargeCollection chargeCollection, Hashtable destinationsTable, Hashtable distinctProductIds);
    }

    public class BralarenDestinationCharge : IBralarenDestinationCharge
    {
        private String _chargeTag;
        private String _chargeDestinationTag;
        private String[] _destinationList;

        /// <summary>
        /// Maps each destination to the product identifiers it charges for; a null or empty list
        /// means the destination is counted whatever products are in the cart.
        /// </summary>
        private Dictionary<String, ArrayList> _destinationListWithProducts = new Dictionary<string, ArrayList>();

        /// <summary>
        /// Remembers the charge this instance added, because removal passes this object instead of
        /// looking the charge up by tag.
        /// </summary>
        private Charge _charge;

        public BralarenDestinationCharge( String chargeTag, String[] destinationList, ChargeAndFeeHelper chargeHelper )
        {
            _chargeTag = chargeTag;
            // The destinations are copied element by element, so later changes to the caller's
            // array do not alter which destinations are checked.
            _destinationList = new String[destinationList.Length];

            _destinationListWithProducts = chargeHelper.GetProductListToChargeForDestinations(chargeTag, destinationList);

            for (int i = 0; i < destinationList.Length; i++)
                _destinationList[i] = destinationList[i];
        }

        public void UpdateCharges(ChargeCollection chargeCollection, Hashtable destinationsRefrencesInCart, Hashtable distinctProductIds)
        {
            int count = 0;
            bool destinationFound = false;

            for (int i = 0; i < _destinationList.Length; i++)
            {
                String key = _destinationList[i];
                // A destination missing from the cart table is skipped. One whose count has fallen
                // to zero is still present, since a boxed 0 is not null, so it reaches the
                // counting below.
                if (destinationsRefrencesInCart[key] == null)
                    continue;

                ArrayList prods = _destinationListWithProducts[key];
                if (prods == null || prods.Count == 0)
                {
                    destinationFound = true; // it has no products
                    count += (Int32)destinationsRefrencesInCart[key]; // which means add a charge for all products
                    _chargeDestinationTag = key; // and save this destination
                }
                else
                {
                    // Only the keys of the product table are checked, so a product whose count has
                    // dropped to zero still matches. The first match adds the destination's count
                    // once and stops.
                    foreach (DictionaryEntry entry in distinctProductIds)
                    {
                        String productIdentifier = (String)entry.Key;
                        if (prods.Contains(productIdentifier))
                        {
                            destinationFound = true;
                            count += (Int32)destinationsRefrencesInCart[key]; // the destination has some products and the product is on the list, so add a charge on it
                            _chargeDestinationTag = key; // and save this destination
                            break;
                        }
                    }
                }
            }

            // When several destinations match, the tag of the last one in list order is used.
            // Example: destination A has count 2 and no product list, so count is 2 and a charge
            // for A is added if FindCharge finds none. After removals leave A at 0, count is 0 and
            // the existing charge is removed.
            if (destinationFound == true)
            {
                if (count > 0)
                {
                    if (chargeCollection.FindCharge(_chargeTag, _chargeDestinationTag) < 0)
                    {
                        _charge = new Charge(_chargeTag, _chargeDestinationTag, 1);

                        chargeCollection.AddCharge(_charge);
                    }
                }
                else
                {
                    if (chargeCollection.FindCharge(_chargeTag, _chargeDestinationTag) >= 0)
                    {
                        chargeCollection.RemoveCharge(_charge);
                    }
                }
            }
        }

    }
}
