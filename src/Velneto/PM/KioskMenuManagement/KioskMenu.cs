using System.Collections;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// A kiosk menu: the available items of the comma-separated list in
    /// MenuManager\Menus value &lt;menu&gt;; its own settings (PanelBitmap,
    /// MenuInstructionsKey...) are under the key MenuManager\Menus\&lt;menu&gt;.
    /// </summary>
    public class KioskMenu
    {
        public const string MenusKey = @"MenuManager\Menus";

        private string _name;
        private ArrayList _items = new ArrayList();

        public KioskMenu(string name, ArrayList items)
        {
            _name = name;
            _items = items;
        }

        public string Name
        {
            get { return _name; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public KioskMenuItem this[int index]
        {
            get { return (KioskMenuItem)_items[index]; }
        }

        /// <summary>A setting of the menu itself, or null.</summary>
        public string this[string valueName]
        {
            get { return Cfg.GetString(MenusKey + "\\" + _name, valueName, null); }
        }

        /// <summary>The item of that name in this menu, or null.</summary>
        public KioskMenuItem GetMenuItemByName(string name)
        {
            foreach (KioskMenuItem item in _items)
            {
                if (item.Name == name)
                    return item;
            }
            return null;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
