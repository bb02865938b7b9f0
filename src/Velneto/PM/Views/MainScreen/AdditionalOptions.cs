using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The additional options of a category item (a size, a service level...) over the item's tile: a panel placed over
    /// the tile in the category contents' grid, whose pages (AdditionalOptionsPageBase, one a ChoiceLevel) its own
    /// TransitionManager stacks. A choice made on a page (ChoiceMade) removes the panel and goes on with the item.
    /// </summary>
    public class AdditionalOptions : UserControl
    {
        private readonly Grid _hostGrid;
        private readonly Action _choiceMade;

        private AdditionalOptions(Grid hostGrid, Action choiceMade)
        {
            _hostGrid = hostGrid;
            _choiceMade = choiceMade;
            LayoutRoot = new Grid();
            Content = LayoutRoot;
            TransitionManager = new TransitionManager();
            AddHandler(AdditionalOptionsPageBase.ChoiceMadeEvent, new RoutedEventHandler(Page_ChoiceMade));
        }

        /// <summary>The panel the option pages are stacked in.</summary>
        public Grid LayoutRoot { get; private set; }

        public TransitionManager TransitionManager { get; private set; }

        /// <summary>
        /// Shows the choices of that level over the tile (an element of the grid): the panel covers the tile's place in
        /// the grid; choiceMade runs once the customer chose.
        /// </summary>
        public static AdditionalOptions DisplayChoiceLevelForGridElement(ChoiceLevel choiceLevel, FrameworkElement tile, Grid layoutGrid, Action choiceMade)
        {
            AdditionalOptions ao = new AdditionalOptions(layoutGrid, choiceMade);
            if (tile != null)
            {
                Point origin = tile.TranslatePoint(new Point(0, 0), layoutGrid);
                ao.HorizontalAlignment = HorizontalAlignment.Left;
                ao.VerticalAlignment = VerticalAlignment.Top;
                ao.Margin = new Thickness(origin.X, origin.Y, 0, 0);
                ao.Width = tile.ActualWidth;
                ao.Height = tile.ActualHeight;
                Grid.SetRowSpan(ao, Math.Max(1, layoutGrid.RowDefinitions.Count));
                Grid.SetColumnSpan(ao, Math.Max(1, layoutGrid.ColumnDefinitions.Count));
            }
            Panel.SetZIndex(ao, 100);
            layoutGrid.Children.Add(ao);
            GenericAdditionalOptionPage.DisplayForChoiceLevel(choiceLevel, ao, true);
            return ao;
        }

        /// <summary>Takes the panel off the grid.</summary>
        public void RemoveFromScreen()
        {
            _hostGrid.Children.Remove(this);
        }

        private void Page_ChoiceMade(object sender, RoutedEventArgs e)
        {
            RemoveFromScreen();
            if (_choiceMade != null)
            {
                _choiceMade();
            }
        }
    }
}
