/*
 * Lays items out as fixed-size tiles, filling each column top to bottom and then moving right.
 * Scrolling is horizontal only, and the panel serves as its own IScrollInfo. MeasureOverride works
 * out the columns, updates the extent and viewport, creates containers for the columns in view,
 * and removes every other container. ArrangeOverride places each live container by its item index.
 * Scrolling changes _offset, shifts the whole panel through its render transform, and asks for a
 * new measure so that newly visible columns get containers.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// The items panel of the XL trays: tiles of ItemWidth x ItemHeight filled into columns (as many rows as the
    /// height holds), the columns scrolled horizontally. Only the tiles of the visible columns (and one more) are
    /// realized; the ScrollViewer of the tray scrolls through IScrollInfo.
    /// </summary>
    public class VirtualizingTilePanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// The default is 100. AffectsMeasure means that changing either size rebuilds the set of
        /// live tiles.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double),
            typeof(VirtualizingTilePanel), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double),
            typeof(VirtualizingTilePanel), new FrameworkPropertyMetadata(100.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Shifts the panel left by the horizontal offset. Tiles are arranged at their full-layout
        /// positions, so this transform is the only thing that scrolls them.
        /// </summary>
        private readonly TranslateTransform _transform = new TranslateTransform();
        /// <summary>
        /// Full content size, columns * ItemWidth by rows * ItemHeight.
        /// </summary>
        private Size _extent = new Size(0, 0);
        private Size _viewport = new Size(0, 0);
        /// <summary>
        /// Only X ever changes. Y stays 0 because vertical scrolling does nothing.
        /// </summary>
        private Point _offset;

        public VirtualizingTilePanel()
        {
            RenderTransform = _transform;
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        #region Layout

        /// <summary>
        /// Returns how many rows fit, always at least 1. An infinite height or a non-positive
        /// ItemHeight gives 1. For example, a height of 350 with ItemHeight 100 gives 3.
        /// </summary>
        private int RowsFor(Size size)
        {
            if (double.IsInfinity(size.Height) || ItemHeight <= 0)
                return 1;
            return Math.Max(1, (int)Math.Floor(size.Height / ItemHeight));
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // the item container generator is there once the children are asked for
            UIElementCollection children = InternalChildren;
            ItemsControl owner = ItemsControl.GetItemsOwner(this);
            int count = owner == null ? 0 : owner.Items.Count;
            int rows = RowsFor(availableSize);
            // Rounds up. For example, 10 items in 3 rows give 4 columns, the last one holding a
            // single tile.
            int columns = (count + rows - 1) / rows;

            UpdateScrollInfo(availableSize, new Size(columns * ItemWidth, rows * ItemHeight));

            // the visible columns, and one more for the tiles shown partly while scrolling
            int firstColumn = ItemWidth <= 0 ? 0 : (int)Math.Floor(_offset.X / ItemWidth);
            int visibleColumns = double.IsInfinity(availableSize.Width) || ItemWidth <= 0
                ? columns : (int)Math.Ceiling(availableSize.Width / ItemWidth) + 1;
            // With offset 250, width 300, ItemWidth 100 and 3 rows, firstColumn is 2 and
            // visibleColumns is 4. That gives firstIndex 6 and lastIndex min(10, 18) - 1 = 9.
            int firstIndex = Math.Min(count, firstColumn * rows);
            int lastIndex = Math.Min(count, (firstColumn + visibleColumns) * rows) - 1;

            IItemContainerGenerator generator = ItemContainerGenerator;
            // When there are no items, or the first column lies past the end, nothing is
            // generated. The clean-up below then removes every tile.
            if (generator != null && firstIndex <= lastIndex)
            {
                GeneratorPosition start = generator.GeneratorPositionFromIndex(firstIndex);
                // An Offset of 0 means the item already has a container at that child index.
                // Otherwise start points to the realized child before it, so new children go one
                // place after it. This keeps InternalChildren in item order.
                int childIndex = start.Offset == 0 ? start.Index : start.Index + 1;
                using (generator.StartAt(start, GeneratorDirection.Forward, true))
                {
                    for (int index = firstIndex; index <= lastIndex; index++, childIndex++)
                    {
                        bool newlyRealized;
                        UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;
                        if (child == null)
                            break;
                        if (newlyRealized)
                        {
                            // New containers are inserted at childIndex, not appended, so that
                            // child order matches item order. ArrangeOverride and CleanUpItems
                            // depend on that order when they map child positions back to item
                            // indexes.
                            if (childIndex >= children.Count)
                                AddInternalChild(child);
                            else
                                InsertInternalChild(childIndex, child);
                            generator.PrepareItemContainer(child);
                        }
                        child.Measure(new Size(ItemWidth, ItemHeight));
                    }
                }
            }
            // Runs after generation so that containers just created inside the range survive.
            CleanUpItems(firstIndex, lastIndex);

            // Fills the space it is given. It falls back to the extent only in an unbounded
            // direction.
            return new Size(double.IsInfinity(availableSize.Width) ? _extent.Width : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? _extent.Height : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            IItemContainerGenerator generator = ItemContainerGenerator;
            int rows = RowsFor(finalSize);
            UpdateScrollInfo(finalSize, _extent);

            for (int i = 0; i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                // The item index sets the tile's place: column = index / rows, row = index % rows.
                // With 3 rows, item 7 lands at (200, 100) for 100-unit tiles.
                int itemIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                child.Arrange(new Rect((itemIndex / rows) * ItemWidth, (itemIndex % rows) * ItemHeight, ItemWidth, ItemHeight));
            }
            return finalSize;
        }

        /// <summary>Removes the realized tiles outside [firstIndex, lastIndex].</summary>
        private void CleanUpItems(int firstIndex, int lastIndex)
        {
            IItemContainerGenerator generator = ItemContainerGenerator;
            // Walks backwards so that removing child i does not shift the positions of children
            // not yet visited.
            for (int i = InternalChildren.Count - 1; i >= 0; i--)
            {
                GeneratorPosition position = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(position);
                if (itemIndex < firstIndex || itemIndex > lastIndex)
                {
                    // The container is removed from the generator first, then from the visual
                    // children, so the two stay in step.
                    generator.Remove(position, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // Drops the children whose items were removed, replaced or moved. They are
                    // made again by the next measure if they are still in view.
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
            }
        }

        #endregion

        #region IScrollInfo

        private void UpdateScrollInfo(Size availableSize, Size extent)
        {
            // In an unbounded direction the viewport equals the extent, so there is nothing to
            // scroll that way.
            Size viewport = new Size(double.IsInfinity(availableSize.Width) ? extent.Width : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? extent.Height : availableSize.Height);
            if (extent != _extent || viewport != _viewport)
            {
                _extent = extent;
                _viewport = viewport;
                // Re-clamps the current offset against the new extent and viewport, for example
                // after items were removed and the content shrank.
                SetHorizontalOffset(_offset.X);
                if (ScrollOwner != null)
                    ScrollOwner.InvalidateScrollInfo();
            }
        }

        public ScrollViewer ScrollOwner { get; set; }
        public bool CanHorizontallyScroll { get; set; }
        public bool CanVerticallyScroll { get; set; }
        public double ExtentWidth { get { return _extent.Width; } }
        public double ExtentHeight { get { return _extent.Height; } }
        public double ViewportWidth { get { return _viewport.Width; } }
        public double ViewportHeight { get { return _viewport.Height; } }
        public double HorizontalOffset { get { return _offset.X; } }
        public double VerticalOffset { get { return _offset.Y; } }

        public void SetHorizontalOffset(double offset)
        {
            // Clamps to 0..extent - viewport. Max is applied last, so content narrower than the
            // viewport pins the offset at 0. An extent of 400 with a viewport of 300 allows
            // offsets up to 100.
            offset = Math.Max(0, Math.Min(offset, _extent.Width - _viewport.Width));
            if (offset != _offset.X)
            {
                _offset.X = offset;
                _transform.X = -offset;
                if (ScrollOwner != null)
                    ScrollOwner.InvalidateScrollInfo();
                // A new offset may bring unrealized columns into view, so layout must run again.
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Does nothing: the panel never scrolls vertically.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
        }

        /// <summary>
        /// Line steps move one column. Page steps move one viewport width.
        /// </summary>
        public void LineLeft() { SetHorizontalOffset(HorizontalOffset - ItemWidth); }
        public void LineRight() { SetHorizontalOffset(HorizontalOffset + ItemWidth); }
        public void PageLeft() { SetHorizontalOffset(HorizontalOffset - ViewportWidth); }
        public void PageRight() { SetHorizontalOffset(HorizontalOffset + ViewportWidth); }
        public void MouseWheelLeft() { LineLeft(); }
        public void MouseWheelRight() { LineRight(); }
        /// <summary>
        /// Vertical wheel input also scrolls sideways, since there is nothing to scroll vertically.
        /// </summary>
        public void MouseWheelUp() { LineLeft(); }
        public void MouseWheelDown() { LineRight(); }
        public void LineUp() { }
        public void LineDown() { }
        public void PageUp() { }
        public void PageDown() { }

        /// <summary>
        /// Only live children are searched. For a match, the panel scrolls by the least amount that
        /// shows the tile's whole column. With ItemWidth 100, viewport 300, offset 0 and the tile
        /// in column 4, the offset becomes 400 + 100 - 300 = 200.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                if (InternalChildren[i] == visual)
                {
                    int rows = RowsFor(_viewport);
                    int itemIndex = ItemContainerGenerator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                    double left = (itemIndex / rows) * ItemWidth;
                    if (left < HorizontalOffset)
                        SetHorizontalOffset(left);
                    else if (left + ItemWidth > HorizontalOffset + ViewportWidth)
                        SetHorizontalOffset(left + ItemWidth - ViewportWidth);
                    break;
                }
            }
            // Returns the rectangle it was given, unchanged, whether or not the panel scrolled.
            return rectangle;
        }

        #endregion
    }
}
