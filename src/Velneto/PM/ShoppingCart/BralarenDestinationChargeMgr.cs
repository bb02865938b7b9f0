/*
 * Loads the configured destination charges once, then applies each of them to a cart's charges on
 * request. Init asks ChargeAndFeeHelper for charge-and-destination pairs and wraps each pair in a
 * BralarenDestinationCharge that shares the same helper. UpdateCharges must follow Init. It passes
 * the charge collection and the cart's destination and product tables to every wrapped charge, in
 * list order.
 */
using System;

using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ShoppingCart
{
    public interface IDestinationChargeMgmt
    {
        void Init();

        bool DestinationChargesExist { get; }

        void UpdateCharges(ChargeCollection chargeCollection, System.Collections.Hashtable destinationsTable, System.Collections.Hashtable distinctProductIds);
    }

    public class BralarenDestinationChargeMgr : IDestinationChargeMgmt
    {
        private bool _chargesExist;
        private IBralarenDestinationCharge[] _charges;
        
        public BralarenDestinationChargeMgr()
        {
        }

        public void Init()
        {
            try
            {
                // Reset first so that a repeated Init drops the charges from an earlier call.
                _chargesExist = false;
                _charges = new IBralarenDestinationCharge[0];

                ChargeAndFeeHelper helper = new ChargeAndFeeHelper();

                ChargeAndFeeHelper.ChargeAndDestinations[] chargeDestList = helper.GetChargeDestinationList();
                // A null or empty list means there are no charges, so the flag stays false and
                // UpdateCharges does nothing.
                if (chargeDestList == null || chargeDestList.Length <= 0)
                {
                    _chargesExist = false;
                    return;
                }

                _chargesExist = true;

                _charges = new IBralarenDestinationCharge[chargeDestList.Length];

                for (int i = 0; i < chargeDestList.Length; i++)
                {
                    // Builds one wrapper per list entry, in the same index order.
                    _charges[i] = new BralarenDestinationCharge(chargeDestList[i].chargeIdentifier, chargeDestList[i].destinationList, helper);
                }
            }
            catch (Exception e)
            {
                string msg = e.Message; // look at the message to stop code analyzers from complaining
            }
        }

        public bool DestinationChargesExist
        {
            get { return _chargesExist; }
        }

        public void UpdateCharges(ChargeCollection chargeCollection, System.Collections.Hashtable destinationsReferencesInCart, System.Collections.Hashtable distinctProductIdsInCart)
        {
            // Also covers calls made before Init, when _charges is still null.
            if (DestinationChargesExist == false)
                return;

            for (int i = 0; i < _charges.Length; i++)
            {
                _charges[i].UpdateCharges(chargeCollection, destinationsReferencesInCart, distinctProductIdsInCart);
            }
        }
    }
}
