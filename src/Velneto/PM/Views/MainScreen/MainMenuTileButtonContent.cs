/*
 * Shows a main menu tile's caption as a wrapped, bottom-centred text block whose text tag follows
 * the tile's data context.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>The content of a main menu tile (its data context a MenuCategory): the category's text.</summary>
    public class MainMenuTileButtonContent : UserControl
    {
        private readonly RpTextBlock _title = new RpTextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            TextWrapping = TextWrapping.Wrap
        };

        public MainMenuTileButtonContent()
        {
            Content = _title;
            // Runs on every data context change, so a reused tile shows its new category's text.
            DataContextChanged += (sender, args) =>
            {
                MenuCategory category = DataContext as MenuCategory;
                // Any context that is not a MenuCategory, null included, clears the tag.
                _title.RpTextTag = category == null ? null : category.TextKey;
            };
        }
    }
}
