/*
 * Decides whether Cytera branded content is offered for a menu. It collects the product categories
 * of every available item in the menu, expands them to product ids, and reports Available if any
 * id is on the configured Cytera product list. The yes or no result is cached per menu item list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class CyteraContentApplicationController : ApplicationControllerBase
    {
        /// <summary>
        /// Scratch sets reused across calls and cleared before each uncached evaluation, so they
        /// hold only the latest menu's categories and ids, with duplicates collapsed.
        /// </summary>
        HashSet<String> prodCats = new HashSet<string>();
        HashSet<String> prodIds = new HashSet<string>();
        public CyteraContentApplicationController() : base() { }
        public override Availability GetAvailability(ISettingsSource settings)
        {
            bool available = false;
            Availability eAvailable = Availability.Hidden;

            // The menu is looked up by the settings object's string form and yields a comma
            // separated list of menu item ids.
            string currentItem = Cfg.GetString("MenuManager\\Menus\\", settings.ToString());
            string[] menuItems = currentItem.Split(',');

            // The key embeds the whole list, e.g. items "A,B" give
            // "prodcats:cytera:menuItems:A,B", so a reordered list is a separate cache entry.
            string key = "prodcats:cytera:menuItems:" + currentItem;


            if (AvailabilityInformationCache.Contains(key))
            {
                available = AvailabilityInformationCache.GetBool(key);
                                
                _log.LogDebug("AIC {0} returning {1}", key, available);                
                if (available)
                    eAvailable = Availability.Available;
                else
                    eAvailable = Availability.Hidden;
                return eAvailable;
            }
            
            
            prodCats.Clear();
            prodIds.Clear();
            foreach (string s in menuItems)
            {
                // Only items that are themselves Available contribute categories.
                if (KioskMenuManager.Mgr.GetMenuItemAvailability(s) == Availability.Available)
                {
                    try
                    {
                        string menuProdCats = Cfg.GetString(@"MenuManager\MenuItems\" + s, "ProductCategories");

                        //This means that the menu item is under an include
                        //Fixing this so that calendar type items (ie DFD types) will be properly parsed
                        if (menuProdCats == null)
                        {
                            // The Include value names another config path whose ProductCategories
                            // are used instead.
                            string includeMenuID = Cfg.GetString(@"MenuManager\MenuItems\" + s + @"\Include", "");
                            menuProdCats = Cfg.GetString(includeMenuID, "ProductCategories");
                        }

                        // If neither path yields categories this throws, and the catch logs it and
                        // skips just this item.
                        string[] prodCatsForItem = menuProdCats.Split(',');

                        foreach (string item in prodCatsForItem)
                        {
                            prodCats.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.LogErr("Failure in getting Product Categies in CyteraContentApplicationController:  " + s + "\n" + ex); //do not set menu item to unavailable
                    }
                }
            }

            foreach (string foo in prodCats)
            {
                string[] idsForCat = ProductSupportMgr.Mgr.GetProductsInCategory(foo);
                foreach (string s in idsForCat)
                {
                    prodIds.Add(s);
                }
            }
            List<String> listBrandedProds = Cfg.GetString("ContentProductsPrivate\\CyteraProducts", "ProductIdentifiers", "").Split(',').ToList();
            // One match is enough, so the loop stops at the first branded id.
            foreach (var item in prodIds)
            {
                if (listBrandedProds.Contains(item))
                {
                    available = true;
                    eAvailable = Availability.Available;
                    break;
                }
            }


            // Hidden results are cached too, so later calls return Hidden without rescanning.
            AvailabilityInformationCache.SetBool(key, available);
            return eAvailable;

        }
    }
}
