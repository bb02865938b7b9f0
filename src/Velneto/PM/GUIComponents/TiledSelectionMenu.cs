/*
 * Builds a scrollable grid of tiles from a bound collection and rebuilds it whenever the
 * collection, the tile factory or the row count changes. BuildTiles is the single path: it clears
 * the grid and the item-to-tile map, picks the factory (the property, else one found on an
 * ancestor), and places tiles column by column; the property callbacks, the collection's change
 * event and Loaded all call it. Each tile gets TileSelected as its callback, which routes the
 * tapped item to ItemSelectedCommand. The item-to-tile map is what the scrolling, offset and
 * animation helpers read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// A horizontally scrolling menu of tiles (the main menu's categories, the collage layouts, the mobile input
    /// buttons): one tile for each item of ItemsSource, laid out column by column in Rows rows. The tile of an item is
    /// made by CreateTileUI (item, index, selected callback), which the hosting control offers under that name when it
    /// is not set here; tapping a tile executes ItemSelectedCommand with the item.
    /// </summary>
    public class TiledSelectionMenu : UserControl
    {
        /// <summary>
        /// Changing the source moves the collection-changed subscription from the old collection to
        /// the new one and rebuilds.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IEnumerable), typeof(TiledSelectionMenu), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty CreateTileUIProperty = DependencyProperty.Register("CreateTileUI",
            typeof(Func<object, int, Action<object>, FrameworkElement>), typeof(TiledSelectionMenu), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty ItemSelectedCommandProperty = DependencyProperty.Register("ItemSelectedCommand",
            typeof(ICommand), typeof(TiledSelectionMenu), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to two rows; values below one are treated as one when laying out.
        /// </summary>
        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows",
            typeof(int), typeof(TiledSelectionMenu), new PropertyMetadata(2, OnLayoutChanged));

        private readonly ScrollViewer _scrollViewer;
        private readonly Grid _layoutGrid;
        /// <summary>
        /// Maps each non-null item to the tile made for it; cleared and refilled on every rebuild,
        /// so tiles held by callers go stale after any change.
        /// </summary>
        private readonly Dictionary<object, FrameworkElement> _tiles = new Dictionary<object, FrameworkElement>();

        /// <summary>Raised when the customer starts to drag (swipe) the menu</summary>
        public event EventHandler PanelManipulationStarted;

        public TiledSelectionMenu()
        {
            _layoutGrid = new Grid();
            _scrollViewer = new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
                VerticalScrollBarVisibility = ScrollBarVisibility.Disabled,
                PanningMode = PanningMode.HorizontalOnly,
                Content = _layoutGrid
            };
            _scrollViewer.ManipulationStarted += (sender, e) =>
            {
                if (PanelManipulationStarted != null)
                {
                    PanelManipulationStarted(this, EventArgs.Empty);
                }
            };
            Content = _scrollViewer;
            // Rebuilding on Loaded gives FindCreateTileUI another chance once the menu has visual
            // ancestors to search.
            Loaded += (sender, e) => BuildTiles();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public Func<object, int, Action<object>, FrameworkElement> CreateTileUI
        {
            get { return (Func<object, int, Action<object>, FrameworkElement>)GetValue(CreateTileUIProperty); }
            set { SetValue(CreateTileUIProperty, value); }
        }

        public ICommand ItemSelectedCommand
        {
            get { return (ICommand)GetValue(ItemSelectedCommandProperty); }
            set { SetValue(ItemSelectedCommandProperty, value); }
        }

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        /// <summary>The grid the tiles are laid out in (callers place pop-ups over a tile in it)</summary>
        public Grid LayoutGrid
        {
            get { return _layoutGrid; }
        }

        /// <summary>The left edge of the first tile column within the menu</summary>
        public double FirstTileColumnOffset
        {
            get { return FirstTileOffset().X; }
        }

        /// <summary>The top edge of the first tile row within the menu</summary>
        public double FirstTileRowOffset
        {
            get { return FirstTileOffset().Y; }
        }

        /// <summary>Whether every tile shows without scrolling</summary>
        public bool AllChildrenFitInViewport
        {
            // With no tiles the extent is zero, so this is true.
            get { return _scrollViewer.ExtentWidth <= _scrollViewer.ViewportWidth; }
        }

        /// <summary>The tile made for the item; null when it has none</summary>
        public FrameworkElement GetTileUIForItem(object item)
        {
            FrameworkElement tile;
            // Null items and items whose tiles were not mapped (a repeat of an earlier item) give
            // null.
            return item != null && _tiles.TryGetValue(item, out tile) ? tile : null;
        }

        /// <summary>Scrolls so that the item's tile shows</summary>
        public void MakeTileForItemVisible(object item)
        {
            FrameworkElement tile = GetTileUIForItem(item);
            if (tile != null)
            {
                tile.BringIntoView();
            }
        }

        public void ScrollToOffset(double offset)
        {
            _scrollViewer.ScrollToHorizontalOffset(offset);
        }

        public double CurrentOffset()
        {
            return _scrollViewer.HorizontalOffset;
        }

        /// <summary>
        /// Fades the tiles in (or out), one column after the other, each over the given milliseconds
        /// </summary>
        public void DoRevealAnimation(bool reveal, int milliseconds)
        {
            foreach (FrameworkElement tile in _tiles.Values)
            {
                int column = Grid.GetColumn(tile);
                // A reveal goes from 0 to 1 opacity, a hide from 1 to 0, each starting from that
                // value rather than the current one.
                DoubleAnimation fade = new DoubleAnimation(reveal ? 0.0 : 1.0, reveal ? 1.0 : 0.0, TimeSpan.FromMilliseconds(milliseconds));
                // Columns start half a duration apart using integer division: with 300 ms, column
                // 0 starts at once, column 1 at 150 ms, column 2 at 300 ms; tiles in the same
                // column fade together.
                fade.BeginTime = TimeSpan.FromMilliseconds(milliseconds / 2 * column);
                tile.BeginAnimation(OpacityProperty, fade);
            }
        }

        private Point FirstTileOffset()
        {
            foreach (FrameworkElement tile in _tiles.Values)
            {
                // The tile at row 0, column 0 is the first item's; its top-left corner is
                // translated into the menu's coordinates, so the value follows the current layout
                // and scroll position.
                if (Grid.GetColumn(tile) == 0 && Grid.GetRow(tile) == 0)
                {
                    return tile.TranslatePoint(new Point(0, 0), this);
                }
            }
            // Zero with no tiles, or when the first item is null and so has no mapped tile.
            return new Point(0, 0);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TiledSelectionMenu menu = (TiledSelectionMenu)d;
            // Unsubscribing from the old collection keeps its later changes from rebuilding this
            // menu; collections without change notification are only read once per rebuild.
            INotifyCollectionChanged oldItems = e.OldValue as INotifyCollectionChanged;
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= menu.Items_CollectionChanged;
            }
            INotifyCollectionChanged newItems = e.NewValue as INotifyCollectionChanged;
            if (newItems != null)
            {
                newItems.CollectionChanged += menu.Items_CollectionChanged;
            }
            menu.BuildTiles();
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TiledSelectionMenu)d).BuildTiles();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildTiles();
        }

        // the hosting control's CreateTileUI, when none is set on the menu
        private Func<object, int, Action<object>, FrameworkElement> FindCreateTileUI()
        {
            // Walks the visual parents upward and stops at the first one with a public
            // CreateTileUI property of exactly this delegate type, returning its value even when
            // that value is null.
            for (DependencyObject parent = VisualTreeHelper.GetParent(this); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                PropertyInfo property = parent.GetType().GetProperty("CreateTileUI");
                if (property != null && property.PropertyType == typeof(Func<object, int, Action<object>, FrameworkElement>))
                {
                    return (Func<object, int, Action<object>, FrameworkElement>)property.GetValue(parent, null);
                }
            }
            // Null here, with no CreateTileUI set, makes BuildTiles leave the grid empty.
            return null;
        }

        private void BuildTiles()
        {
            // Every rebuild starts from an empty grid and map, so all tiles are made anew even for
            // a one-item change.
            _layoutGrid.Children.Clear();
            _layoutGrid.RowDefinitions.Clear();
            _layoutGrid.ColumnDefinitions.Clear();
            _tiles.Clear();

            // A factory set on the menu wins over one found on an ancestor.
            Func<object, int, Action<object>, FrameworkElement> createTile = CreateTileUI ?? FindCreateTileUI();
            if (ItemsSource == null || createTile == null)
            {
                return;
            }

            int rows = Math.Max(1, Rows);
            for (int row = 0; row < rows; row++)
            {
                _layoutGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            int index = 0;
            foreach (object item in ItemsSource)
            {
                FrameworkElement tile = createTile(item, index, TileSelected);
                // Tiles fill each column top to bottom before the next: with 2 rows, index 5 goes
                // to column 2, row 1, and 5 items make 3 columns.
                int column = index / rows;
                if (column >= _layoutGrid.ColumnDefinitions.Count)
                {
                    _layoutGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                }
                Grid.SetRow(tile, index % rows);
                Grid.SetColumn(tile, column);
                _layoutGrid.Children.Add(tile);
                // A repeated item keeps the map entry of its first tile; a null item still gets a
                // tile but no entry.
                if (item != null && !_tiles.ContainsKey(item))
                {
                    _tiles.Add(item, tile);
                }
                index++;
            }
        }

        private void TileSelected(object item)
        {
            ICommand command = ItemSelectedCommand;
            // Checked at tap time, so changing the command needs no rebuild; a command that
            // refuses the item is silently skipped.
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
