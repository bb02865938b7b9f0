using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.KioskMenuManagement
{
    /// <summary>
    /// One item of a kiosk menu, configured under MenuManager\MenuItems\&lt;name&gt;:
    /// LaunchMode, LaunchName, Controller (the type of its application controller),
    /// LaunchItem (another item that is launched instead), GUI\TextKey, State\x ...
    /// </summary>
    public class KioskMenuItem : ISettingsSource
    {
        public const string ItemsKey = @"MenuManager\MenuItems\";

        private static LoggingHelper _log = new LoggingHelper("KioskMenuItem");

        private string _name;
        private KioskMenuItem _parent;
        private object _controller;
        private bool _controllerMade;
        private string _orphanItemName;
        private string _availabilityCacheName;

        public KioskMenuItem(string name, KioskMenuItem parent)
        {
            _name = name;
            _parent = parent;
        }

        public string Name
        {
            get { return _name; }
        }

        /// <summary>The item's name (the new main screen's name for Name).</summary>
        public string ItemName
        {
            get { return _name; }
        }

        /// <summary>The item whose menu holds this one, or null for a top-level item.</summary>
        public KioskMenuItem Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// The item (MenuManager\MenuItems\&lt;name&gt;) that this item of a shared submenu stands
        /// for, or null.
        /// </summary>
        public string OrphanItemName
        {
            get { return _orphanItemName; }
            set { _orphanItemName = value; }
        }

        /// <summary>The name the menu manager caches the item's availability under.</summary>
        public string AvailabilityCacheName
        {
            get { return _availabilityCacheName != null ? _availabilityCacheName : _name; }
        }

        /// <summary>
        /// Keys the item's cached availability by the item it stands for as well as its own name,
        /// so an item of a shared submenu is cached once for each item it stands for.
        /// </summary>
        public void UpdateItemNameAvailablitiyCacheName()
        {
            _availabilityCacheName = _orphanItemName == null ? null : _orphanItemName + "\\" + _name;
        }

        /// <summary>
        /// A setting of the item: what its controller supplies, else what its parent's
        /// controller supplies (ISettingSource2), else the configured value ("GUI\TextKey"
        /// is value TextKey under the item's key GUI).
        /// </summary>
        public string this[string valueName]
        {
            get
            {
                MenuItemControllerBase controller = Controller as MenuItemControllerBase;
                if (controller != null)
                {
                    string value = controller[valueName];
                    if (value != null)
                        return value;
                }
                ISettingSource2 parentSource = _parent == null ? null : _parent.Controller as ISettingSource2;
                if (parentSource != null)
                {
                    string value = parentSource.GetSettings(valueName, this);
                    if (value != null)
                        return value;
                }
                string key = ItemsKey + _name;
                int split = valueName.LastIndexOf('\\');
                if (split >= 0)
                {
                    key += "\\" + valueName.Substring(0, split);
                    valueName = valueName.Substring(split + 1);
                }
                return Cfg.GetString(key, valueName, null);
            }
        }

        /// <summary>Whether the entry names a submenu (a MenuManager\Menus list of that name) rather than an item.</summary>
        public bool IsMenu
        {
            get { return Cfg.GetString(KioskMenu.MenusKey, _name, null) != null; }
        }

        /// <summary>The item's application controller (setting Controller: a type name), or null.</summary>
        public object Controller
        {
            get
            {
                if (!_controllerMade)
                {
                    _controllerMade = true;
                    string typeName = Cfg.GetString(ItemsKey + _name, "Controller", null);
                    if (typeName != null && typeName.Length > 0)
                    {
                        try
                        {
                            _controller = Activator.CreateInstance(Type.GetType(typeName, true));
                        }
                        catch (Exception e)
                        {
                            _log.LogErr("Cannot create controller {0} of menu item {1}: {2}", typeName, _name, e.Message);
                        }
                    }
                }
                return _controller;
            }
        }

        /// <summary>The item that a press launches: the one named by LaunchItem, else this one.</summary>
        public KioskMenuItem LaunchItem
        {
            get
            {
                string launchItem = Cfg.GetString(ItemsKey + _name, "LaunchItem", null);
                if (launchItem == null || launchItem.Length == 0 || launchItem == _name)
                    return this;
                return new KioskMenuItem(launchItem, this);
            }
        }

        /// <summary>
        /// Whether the item can be launched, as its controller decides from these settings;
        /// an item without a controller is available.
        /// </summary>
        public Availability GetAvailability(ISettingsSource settings)
        {
            MenuItemControllerBase controller = Controller as MenuItemControllerBase;
            if (controller == null)
                return Availability.Available;
            return controller.GetAvailability(settings);
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
