using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// An item of a category's menu on the new main screen (a tile of the category or sub category contents): an
    /// application that is launched, or a menu (IsCategory) whose items show as the sub category contents.
    /// </summary>
    public class MenuCategoryContentItem
    {
        public MenuCategoryContentItem(KioskMenuItem categoryItem)
        {
            CategoryItem = categoryItem;
        }

        public KioskMenuItem CategoryItem { get; private set; }

        /// <summary>Whether the item is a menu of its own.</summary>
        public bool IsCategory
        {
            get { return CategoryItem.IsMenu; }
        }

        /// <summary>The text of its tile (GUI\TextKey), else its name.</summary>
        public string CategoryItemTextKey
        {
            get
            {
                string key = CategoryItem["GUI\\TextKey"];
                return string.IsNullOrEmpty(key) ? CategoryItem.ItemName : key;
            }
        }

        /// <summary>
        /// The choices offered over the item's tile before it is launched (a size, a service level...), or null: the
        /// item launches at once.
        /// </summary>
        public ChoiceLevel AdditionalOptions { get; set; }

        public override string ToString()
        {
            return CategoryItem.ItemName;
        }
    }
}
