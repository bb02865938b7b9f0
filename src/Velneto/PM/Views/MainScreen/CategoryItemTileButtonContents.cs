/*
 * Builds the content of a category item tile as a stack of two text blocks at the bottom, the item
 * text above the call to action, and sets the tile's background from the colour key. The small,
 * medium and large subclasses only pass a different font tag to the shared constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The content of a category item tile (its data context a MenuCategoryContentItem): the item's text over its
    /// call to action, on the tile colour (TileButtonColorKey). Small, medium and large tiles differ in their font.
    /// </summary>
    public abstract class CategoryItemTileButtonContent : CategoryItemTileButtonContentBase
    {
        private readonly RpTextBlock _itemText = new RpTextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly RpTextBlock _callToActionText = new RpTextBlock();

        protected CategoryItemTileButtonContent(string fontTag)
        {
            _itemText.RpFontTag = fontTag;
            StackPanel texts = new StackPanel { VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(12) };
            texts.Children.Add(_itemText);
            texts.Children.Add(_callToActionText);
            Content = texts;
            // The texts are refreshed on load and again on every data context change, so a tile
            // that gets another item shows that item's text. ShowTexts may therefore run several
            // times.
            Loaded += (sender, args) => ShowTexts();
            DataContextChanged += (sender, args) => ShowTexts();
        }

        private void ShowTexts()
        {
            MenuCategoryContentItem item = DataContext as MenuCategoryContentItem;
            // Anything that is not a MenuCategoryContentItem, including null, clears the item text
            // rather than keeping the old one.
            _itemText.RpTextTag = item == null ? null : item.CategoryItemTextKey;
            _callToActionText.RpTextTag = CallToActionTextKey;
            Background = WpfGuiUtils.SolidBrushFromColorKey(TileButtonColorKey);
        }
    }

    public class CategoryItemTileButtonContent_Small : CategoryItemTileButtonContent
    {
        public CategoryItemTileButtonContent_Small() : base("H4")
        {
        }
    }

    public class CategoryItemTileButtonContent_Medium : CategoryItemTileButtonContent
    {
        public CategoryItemTileButtonContent_Medium() : base("H3")
        {
        }
    }

    public class CategoryItemTileButtonContent_Large : CategoryItemTileButtonContent
    {
        public CategoryItemTileButtonContent_Large() : base("H2")
        {
        }
    }
}
