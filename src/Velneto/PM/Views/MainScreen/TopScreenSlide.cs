using Velneto.PM.GUIComponents.Interfaces;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// A slide of the new main screen's welcome slide show: the slide show graphic of a start menu item (its
    /// category) with its marketing texts. Tapping it opens the category's contents, or launches an item that is no menu.
    /// </summary>
    public class TopScreenSlide : ISlideShowItem
    {
        public enum SlideTouchAction
        {
            SelectCategory,
            LaunchItem
        }

        public TopScreenSlide(MenuCategory category, int defaultDisplayDuration)
        {
            Category = category;
            DisplayDuration = category.SlideShowRate > 0 ? category.SlideShowRate : defaultDisplayDuration;
        }

        public MenuCategory Category { get; private set; }

        public string GraphicKey
        {
            get { return Category.SlideShowKey; }
        }

        public string Title
        {
            get { return Category.MarketingText; }
        }

        public string Subtitle
        {
            get { return Category.MarketingTextContent; }
        }

        /// <summary>Milliseconds the slide shows.</summary>
        public int DisplayDuration { get; private set; }

        public string AnalyticsID
        {
            get { return Category.CategoryID; }
        }

        public SlideTouchAction TouchAction
        {
            get { return Category.MenuItem.IsMenu ? SlideTouchAction.SelectCategory : SlideTouchAction.LaunchItem; }
        }
    }
}
