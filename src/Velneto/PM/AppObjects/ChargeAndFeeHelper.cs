using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The charges the kiosk adds to a cart for the destinations its products go to (settings under
    /// DestinationCharges): each subkey is a charge; its value Destinations lists the destinations (separated by
    /// commas) and its subkey Products may list, per destination, the products that bring the charge (none listed:
    /// every product of that destination does).
    /// </summary>
    public class ChargeAndFeeHelper
    {
        public const string DestinationChargesKey = "DestinationCharges";

        /// <summary>A charge and the destinations it is made for.</summary>
        public struct ChargeAndDestinations
        {
            public string chargeIdentifier;
            public string[] destinationList;
        }

        /// <summary>The destination charges of the settings.</summary>
        public ChargeAndDestinations[] GetChargeDestinationList()
        {
            List<ChargeAndDestinations> charges = new List<ChargeAndDestinations>();
            if (Cfg.KeyExists(DestinationChargesKey))
            {
                foreach (string chargeTag in Cfg.GetSubKeyNames(DestinationChargesKey))
                {
                    string[] destinations = Split(Cfg.GetString(DestinationChargesKey + "\\" + chargeTag, "Destinations", string.Empty));
                    if (destinations.Length > 0)
                    {
                        ChargeAndDestinations charge;
                        charge.chargeIdentifier = chargeTag;
                        charge.destinationList = destinations;
                        charges.Add(charge);
                    }
                }
            }
            return charges.ToArray();
        }

        /// <summary>For each destination, the products that bring the charge <paramref name="chargeTag"/> (empty: all of them).</summary>
        public Dictionary<string, ArrayList> GetProductListToChargeForDestinations(string chargeTag, string[] destinationList)
        {
            Dictionary<string, ArrayList> products = new Dictionary<string, ArrayList>();
            string productsKey = DestinationChargesKey + "\\" + chargeTag + "\\Products";
            foreach (string destination in destinationList)
            {
                products[destination] = new ArrayList(Split(Cfg.GetString(productsKey, destination, string.Empty)));
            }
            return products;
        }

        private static string[] Split(string list)
        {
            List<string> parts = new List<string>();
            foreach (string part in list.Split(','))
            {
                if (part.Trim().Length > 0)
                {
                    parts.Add(part.Trim());
                }
            }
            return parts.ToArray();
        }
    }
}
