/*
 * Answers whether a set of price modifiers is allowed for a product at a destination, using two
 * lookup tables built once, on first access to the singleton. Instance creates the object and runs
 * init, which fills productsOfDestination (destination to product to tier names) and then
 * modifiersOfTiers (tier name to modifier names). ValidModifierFor walks the first table to get a
 * product's tiers and hands them to checkExistenceInAnyTier, which consults the second. Both
 * tables use case-insensitive keys, so destination, product and tier lookups ignore case.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ProductSupport
{
    public class ModifierHelper
    {
        /// <summary>
        /// Created lazily by Instance; the constructor is private so all callers share this one
        /// object and its tables.
        /// </summary>
        private static ModifierHelper _instance = null;
        /// <summary>
        /// Destination name to a case-insensitive Hashtable of ProductId to an ArrayList of tier
        /// names; filled by initProductModifiers.
        /// </summary>
        private Hashtable productsOfDestination = CollectionsUtil.CreateCaseInsensitiveHashtable();
        /// <summary>
        /// Tier name to an ArrayList of modifier item names; filled by initTierData. Names inside a
        /// list are matched with ArrayList.Contains, so unlike the keys they are case-sensitive.
        /// </summary>
        private Hashtable modifiersOfTiers = CollectionsUtil.CreateCaseInsensitiveHashtable();
        private LoggingHelper _log;

        private ModifierHelper()
        {
            _log = new LoggingHelper("ModifierHelper");
        }


        public static ModifierHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModifierHelper();
                    _instance.init();
                }
                return _instance;
            }
        }


        /// <summary>
        /// Returns false for an empty modifier array, an unknown destination or a product the
        /// destination lacks; otherwise true only when at least one of the product's tiers lists
        /// every modifier passed.
        /// </summary>
        public bool ValidModifierFor(string productId, string destination, string[] modifiers)
        {
            if (modifiers.Length <= 0)
            {
                _log.LogDebug("ValidModifierFor: No modifiers passed in for validation.");
                return false;
            }
            if (!productsOfDestination.Contains(destination))
            {
                _log.LogDebug("ValidModifierFor: Invalid destination '{0}' passed into modifier validation.", destination);
                return false;
            }
            Hashtable productsOfDest = productsOfDestination[destination] as Hashtable;
            if (!productsOfDest.Contains(productId))
            {
                _log.LogDebug("ValidModifierFor: Invalid product '{0}' for '{1}' passed into modifier validation.", productId, destination);
                return false;
            }
            //Else, find the tiers.
            ArrayList tiers = productsOfDest[productId] as ArrayList;

            return checkExistenceInAnyTier(tiers, modifiers);
        }

        private void init()
        {
            try
            {
                IBOFactory boFactory = new BOFactory();

                initProductModifiers(boFactory);
                initTierData(boFactory);
                boFactory = null;
            }
            catch (Exception e)
            {
                _log.LogErr("Exception initializing ModifierHelper :" + e.ToString());
                _instance = null; // zero it out !
            }
        }


        private void initProductModifiers(IBOFactory factory)
        {
            IRowCollection prodDestProps = (IRowCollection)factory.GetBONoRows("ProductDestinationPropertyCollection");
            // Only destinations with an 'enabled' property row become keys of
            // productsOfDestination; for any other destination ValidModifierFor returns false.
            IRow[] enabledRows = prodDestProps.GetRows(true, "PropertyName='enabled'");

            IRowCollection prodDest = (IRowCollection)factory.GetBONoRows("ProductDestinationCollection");
            IRow[] allModifierRows = prodDest.GetRows(true, "tier IS NOT NULL", "ProductId");


            //First get destinations.
            foreach (IRow r in enabledRows)
            {
                // Apostrophes in the destination are doubled below so the name stays a valid
                // quoted literal in the FindRows filter; a null destination becomes an empty
                // string.
                string destination = r["destination"] as string;
                //Second get modifiers of destination to create hashtable: key = ProductId value=arraylist of tier names.
                IRow[] rows = prodDest.FindRows("destination='" + (destination ?? string.Empty).Replace("'", "''") + "' ", "ProductId");
                Hashtable productHT = CollectionsUtil.CreateCaseInsensitiveHashtable();
                foreach (IRow row in rows)
                {
                    string prodId = row["ProductId"] as string;
                    string tierName = row["tier"] as string;
                    // Each row adds one tier to its product's list, so a product listed with tiers
                    // A and B at this destination ends up with [A, B].
                    if (productHT.Contains(prodId))
                    {
                        ArrayList list = productHT[prodId] as ArrayList;
                        list.Add(tierName);
                    }
                    else
                    {
                        ArrayList list = new ArrayList();
                        list.Add(tierName);
                        productHT.Add(prodId, list);
                    }
                }

                productsOfDestination.Add(r["destination"], productHT);
            }
        }

        private void initTierData(IBOFactory factory)
        {
            // Get the "all rows" first.
            IRowCollection cicx = (IRowCollection)factory.GetBO("CategoryItemXrefCollection", true);
            // Rows in the PricingTier category name the tiers; each gets an empty list first so a
            // tier with no modifiers still counts as known in checkExistenceInAnyTier.
            IRow[] allRows = cicx.GetRows(true, "categoryname = 'PricingTier'");
            string filter = cicx.BuildFilterFromCollection("categoryname", "itemname");

            //Get all categories.
            foreach (IRow row in allRows)
            {
                modifiersOfTiers.Add(row["itemname"], new ArrayList());
            }
            allRows = cicx.GetRows(true, filter);

            //Populate the ArrayLists in the hashmap.
            foreach (IRow row in allRows)
            {
                string categoryName = row["categoryname"] as string;
                // A row whose category was not seeded as a tier still gets its own list, so
                // modifiersOfTiers can hold keys beyond the PricingTier items.
                if (modifiersOfTiers.Contains(categoryName))
                {
                    ArrayList list = modifiersOfTiers[categoryName] as ArrayList;
                    list.Add(row["itemname"]);

                }
                else
                {
                    ArrayList list = new ArrayList();
                    list.Add(row["itemname"]);
                    modifiersOfTiers.Add(categoryName, list);
                }


            }

        }


        /// <summary>
        /// Tiers unknown to modifiersOfTiers are logged and skipped. A tier matches when it
        /// contains every modifier: with tiers [A, B], A holding {m1} and B holding {m1, m2},
        /// modifiers [m1, m2] fail on A and succeed on B, so the result is true.
        /// </summary>
        private bool checkExistenceInAnyTier(ArrayList tiers, string[] modifiers)
        {
            foreach (string key in tiers)
            {
                if (!modifiersOfTiers.Contains(key))
                {
                    _log.LogDebug("checkExistenceInAnyTier: invalid tier '" + key + "'");
                    continue;
                }
                ArrayList currentTierList = modifiersOfTiers[key] as ArrayList;
                bool notAllModifiersMatch = false;

                for (int i = 0; i < modifiers.Length; i++)
                {
                    if (!currentTierList.Contains(modifiers[i]))
                    {
                        notAllModifiersMatch = true;
                    }
                }

                if (!notAllModifiersMatch)
                {
                    return true;
                }
            }
            return false;
        }



    }
}
