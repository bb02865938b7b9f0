using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// Builds the kiosk's menus from the MenuManager settings: a menu holds the items of
    /// its list whose availability is Available. Availabilities are cached per item name
    /// until ClearAvailabilityCache, with the item whose controller answered (its controller
    /// keeps the settings it launches with).
    /// </summary>
    public class KioskMenuManager
    {
        private static KioskMenuManager _mgr;
        private Hashtable _availability = new Hashtable();
        private Hashtable _items = new Hashtable();
        private LoggingHelper _log = new LoggingHelper("KioskMenuManager");

        public static KioskMenuManager Mgr
        {
            get
            {
                if (_mgr == null)
                    _mgr = new KioskMenuManager();
                return _mgr;
            }
        }

        /// <summary>The name of the main menu (MenuManager RootMenu, default "root").</summary>
        public string RootMenu
        {
            get { return Cfg.GetString("MenuManager", "RootMenu", "root"); }
        }

        /// <summary>The menu of that name with its available items (an unknown menu is empty).</summary>
        public KioskMenu MakeMenu(string menuName)
        {
            ArrayList items = new ArrayList();
            string list = Cfg.GetString(KioskMenu.MenusKey, menuName, "");
            foreach (string entry in list.Split(','))
            {
                string name = entry.Trim();
                if (name.Length == 0)
                    continue;
                KioskMenuItem item = _items[name] as KioskMenuItem ?? new KioskMenuItem(name, null);
                Availability availability = GetAvailability(item);
                if (availability == Availability.Available)
                    items.Add(item);
                else
                    _log.LogInfo("Menu {0}: item {1} left out ({2})", menuName, name, availability);
            }
            return new KioskMenu(menuName, items);
        }

        /// <summary>The availability of the menu item of that name.</summary>
        public Availability GetMenuItemAvailability(string itemName)
        {
            return GetAvailability(new KioskMenuItem(itemName, null));
        }

        /// <summary>Forgets the cached availabilities of the items of that menu.</summary>
        public void ClearAvailabilityCache(string menuName)
        {
            string list = Cfg.GetString(KioskMenu.MenusKey, menuName, "");
            foreach (string entry in list.Split(','))
            {
                _availability.Remove(entry.Trim());
                _items.Remove(entry.Trim());
            }
        }

        private Availability GetAvailability(KioskMenuItem item)
        {
            object cached = _availability[item.AvailabilityCacheName];
            if (cached != null)
                return (Availability)cached;
            Availability availability = item.GetAvailability(item);
            _availability[item.AvailabilityCacheName] = availability;
            _items[item.AvailabilityCacheName] = item;
            return availability;
        }
    }
}
