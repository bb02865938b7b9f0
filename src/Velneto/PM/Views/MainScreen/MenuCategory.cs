using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// A category of the new main screen: an item of its start menu (a tile of the main menu, the data context of
    /// its tile button). Its texts and graphics are the item's GUI settings, as the classic main menu's buttons show them.
    /// </summary>
    public class MenuCategory
    {
        public MenuCategory(KioskMenuItem menuItem)
        {
            MenuItem = menuItem;
        }

        /// <summary>The menu item (MenuManager\MenuItems\&lt;CategoryID&gt;).</summary>
        public KioskMenuItem MenuItem { get; private set; }

        public string CategoryID
        {
            get { return MenuItem.ItemName; }
        }

        public string TextKey
        {
            get { return GuiSetting("TextKey") ?? CategoryID; }
        }

        /// <summary>The graphic of the category's slide on the welcome screen (GUI\SlideShowKey), or null: no slide.</summary>
        public string SlideShowKey
        {
            get { return GuiSetting("SlideShowKey"); }
        }

        /// <summary>How long its slide shows, in milliseconds (GUI\SlideShowRate), 0 for the screen's default.</summary>
        public int SlideShowRate
        {
            get
            {
                int rate;
                return int.TryParse(GuiSetting("SlideShowRate"), out rate) ? rate : 0;
            }
        }

        public string MarketingText
        {
            get { return GuiSetting("MarketingText"); }
        }

        public string MarketingTextContent
        {
            get { return GuiSetting("MarketingTextContent"); }
        }

        private string GuiSetting(string name)
        {
            string value = MenuItem["GUI\\" + name];
            return string.IsNullOrEmpty(value) || value.Trim().Length == 0 ? null : value;
        }

        public override string ToString()
        {
            return CategoryID;
        }
    }
}
