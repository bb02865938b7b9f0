using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.RetailPlatform.Gui.WPF;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for BottomTrayContent.xaml
    /// </summary>
    public partial class BottomPhotoBookTrayContent : UserControl
    {
        #region Constants
        /// <summary>
        /// Maximum height of a single item in the pageset list, with margins.  The icon will be 
        /// constrained to this height, but with a constant aspect ratio.
        /// </summary>
        protected const double MAX_PAGESET_LIST_ITEM_HEIGHT = 175.0;
        protected const double MAX_PAGESET_LIST_ITEM_PAGENUMBER_GRID_HEIGHT = 25.0;
        protected const double LIST_SCROLL_TOLERANCE = 90.0;  // Scroll when cursor is within this distance from list end
        protected const double LIST_SCROLL_XOFFSET = 30.0;   // Scroll this distance per "tick".
        #endregion

        /// <summary>
        /// Indicates whether a page in the center of a pageset has been scrolled to.
        /// For more details see "ScrollSelectionIntoView()".
        /// </summary>
        private bool _initialPageScrolledToSelection = false;
        /// <summary>
        /// Indicates whether the PageSet has been changed to "ScrollSelectionIntoView()".
        /// </summary>
        private bool _pageSetChanged = false;

        /// <summary>
        /// This ScrollViewer is referenced in ScrollToEnd and ScrollToBeginning so the selected set
        /// can be scrolled to the required location.
        /// </summary>
        private ScrollViewer _selectedSetcrollViewer;

        /// <summary>
        /// Store the selected set's tile panel so we can calculate how many panels are visible when we
        /// calculate our scroll bar sizes.  Needed for scroll mode.
        /// </summary>
        private VirtualizingTilePanel _selectedSetPanel;

        /// <summary>
        /// Store the page set's ScrollViewer so we can manually alter the horizontal scrollbar to view
        /// more list items.
        /// </summary>
        private ScrollViewer _pageSetsScrollViewer;

        /// <summary>
        /// Store the page set's tile panel so we can calculate it's size and item size.
        /// </summary>
        private VirtualizingTilePanel _pageSetsPanel;

        /// <summary>
        /// Constructor
        /// </summary>
        public BottomPhotoBookTrayContent() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scroll the selected set to the end
        /// </summary>
        public void ScrollToEnd()
        {
            if (_selectedSetcrollViewer != null)
            {
                _selectedSetcrollViewer.ScrollToRightEnd();
            }
        }

        /// <summary>
        /// Scroll the selected set to the beginning
        /// </summary>
        public void ScrollToBeginning()
        {
            if (_selectedSetcrollViewer != null)
            {
                _selectedSetcrollViewer.ScrollToLeftEnd();
            }
        }

        public ScrollViewer GetSelectedSetScrollViewer()
        {
            return _selectedSetcrollViewer;
        }

        /// <summary>
        /// Scroll the pageset thumbnails to side if dragging near the side
        /// </summary>
        public void AdjustPageSetsScrollOnPictureDrag(double xDragPosition)
        {
            if (_pageSetsScrollViewer != null)
            {
                // Determine the edges of the visible portion of the scroll area
                Point scrollAreaPosition = PageSetThumbnailsItemsControl.PointToScreen(default(Point));
                double left = scrollAreaPosition.X;
                double right = left + PageSetThumbnailsItemsControl.ActualWidth;

                // Adjust scroll position to left or right to show more list items
                if (xDragPosition < left + LIST_SCROLL_TOLERANCE && _pageSetsScrollViewer.HorizontalOffset > 0)
                {
                    _pageSetsScrollViewer.ScrollToHorizontalOffset(Math.Max(_pageSetsScrollViewer.HorizontalOffset - LIST_SCROLL_XOFFSET, 0.0));
                }
                else if (xDragPosition > right - LIST_SCROLL_TOLERANCE)
                {
                    _pageSetsScrollViewer.ScrollToHorizontalOffset(_pageSetsScrollViewer.HorizontalOffset + LIST_SCROLL_XOFFSET);
                }
            }
        }


        private FormPhotoBookCompositionXL.IController MyController { get { return this.DataContext as FormPhotoBookCompositionXL.IController; } }

        #region WPF Event handlers
        private void BottomPhotoBookTrayContent_Unloaded(object sender, RoutedEventArgs e)
        {
            if( this.MyController != null )
            {
                this.MyController.ScrollPictureTrayToEnd -= new ScrollPictureTrayToEndHandler(MyController_ScrollPictureTrayToEnd);
                this.MyController.ScrollPictureTrayToBeginning -= new ScrollPictureTrayToBeginningHandler(MyController_ScrollPictureTrayToBeginning);
                this.MyController.PageSetChanged -= new PageSetChangedHandler(MyController_PageSetChanged);
                this.MyController.NotifyScrollPosition -= new NotifyScrollPositionHandler(MyController_NotifyScrollPosition);
            }
        }
        private void BottomPhotoBookTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            if( this.MyController != null )
            {
                this.MyController.ScrollPictureTrayToEnd += new ScrollPictureTrayToEndHandler(MyController_ScrollPictureTrayToEnd);
                this.MyController.ScrollPictureTrayToBeginning += new ScrollPictureTrayToBeginningHandler(MyController_ScrollPictureTrayToBeginning);
                this.MyController.PageSetChanged += new PageSetChangedHandler(MyController_PageSetChanged);
                this.MyController.NotifyScrollPosition += new NotifyScrollPositionHandler(MyController_NotifyScrollPosition);
            }

            // Position the selected pageset...
            ScrollSelectionIntoView();
        }

        private void MyController_ScrollPictureTrayToEnd()
        {
            ScrollToEnd();
        }

        private void MyController_ScrollPictureTrayToBeginning()
        {
            ScrollToBeginning();
        }

        private void MyController_PageSetChanged(PhotoBookPageSetViewModel pageSet)
        {
            _pageSetChanged = true;
            ScrollSelectionIntoView();
            _pageSetChanged = false;
        }
        private void MyController_NotifyScrollPosition()
        {
            // Watch HorizontalOffset value before scroll
            var offsetBeforeScroll = _selectedSetcrollViewer.HorizontalOffset;

            // Scroll to new position
            _selectedSetcrollViewer.ScrollToHorizontalOffset(offsetBeforeScroll + 1);

            // Scroll to one below the original position
            _selectedSetcrollViewer.ScrollToHorizontalOffset(offsetBeforeScroll - 1);
        }

        /// <summary>
        /// We use the scroll viewer for the images to trigger controller to bind the
        /// sneak peek image pages to the images in the visible region of the scroll bar.
        ///
        /// It's easier to do it this way than listen for binding changed events because
        /// some of the editors may change the content with a button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedSet_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_selectedSetPanel != null && Math.Abs(e.HorizontalChange) > 0)
            {
                // Calculate fractional position (percentage as 0.0-1.0) of beginning of viewing area...
                double left = (e.HorizontalOffset / e.ExtentWidth);

                // Calculate theorhetical index of the item in the list at that position...
                double firstItemComparison = Math.Floor(SelectedSetItemsControl.Items.Count * left);

                // Set the left sided datum for visible items to the position.
                (this.DataContext as FormPhotoBookCompositionXL.IController)?.SetFirstImage((int)firstItemComparison);
            }
        }

                #region Event Handlers
        private void PicturesScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedSetcrollViewer = sender as ScrollViewer;
        }

        /// <summary>
        /// Called when the tile panel for the selected set collection view is loaded.
        /// </summary>
        private void selectedSetTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedSetPanel = sender as VirtualizingTilePanel;

            if (_selectedSetPanel != null)
            {
                // Calculate space for thumbnail, number visible and window size, set.
                int numVisible = (int)Math.Ceiling(ActualWidth / _selectedSetPanel.ItemWidth) + 1;
                int numRows = (int)Math.Floor(ActualHeight / _selectedSetPanel.ItemHeight);
                int numThumbsVisible = numVisible * numRows;

                (this.DataContext as FormPhotoBookCompositionXL.IController)?.SetScrollModeWindowSize(numThumbsVisible, 0);
            }
        }

        private void PageSetsScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Save the page set's ScrollViewer so we can manually modify the horizontal scroll bar.
            _pageSetsScrollViewer = sender as ScrollViewer;
        }

        /// <summary>
        /// Called when the tile panel for the page set collection view is loaded.
        /// We use this event to set the tile size.
        /// </summary>
        private void pageSetsTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Safe cast
            VirtualizingTilePanel tilePanel = sender as VirtualizingTilePanel;

            if (tilePanel != null && MyController != null && MyController.PageSets.Count > 0)
            {
                // First thing we do is determine the size of the pages for the page sets and use
                // this size when calculating the tile panel item size (tile size).
                double listWidth = MAX_PAGESET_LIST_ITEM_HEIGHT;
                double listHeight = 0;
                if (MyController.PageSets[0].LeftPage != null && MyController.PageSets[0].LeftPage.ThumbnailWidth > 0.0)
                {
                    listHeight = MyController.PageSets[0].LeftPage.ThumbnailWidth * 2.0;  // left page is double-wide
                    listWidth = MyController.PageSets[0].LeftPage.ThumbnailHeight + MAX_PAGESET_LIST_ITEM_PAGENUMBER_GRID_HEIGHT;
                }
                else if (MyController.PageSets[0].RightPage != null && MyController.PageSets[0].RightPage.ThumbnailWidth > 0.0)
                {
                    listHeight = MyController.PageSets[0].RightPage.ThumbnailWidth * 2.0;  // right page is double-wide
                    listWidth = MyController.PageSets[0].RightPage.ThumbnailHeight + MAX_PAGESET_LIST_ITEM_PAGENUMBER_GRID_HEIGHT;
                }

                // When listWidth is greater than the actual, it gets clipped at the MAX_PAGESET_LIST_ITEM_HEIGHT
                if (listWidth > MAX_PAGESET_LIST_ITEM_HEIGHT)
                {
                    double aspectRatio = listHeight / listWidth;
                    listWidth = MAX_PAGESET_LIST_ITEM_HEIGHT;
                    listHeight = listWidth * aspectRatio;
                }

                // Next, save the tile panel so we can calculate the horizontal scrolling of the list
                tilePanel.ItemHeight = listWidth;
                tilePanel.ItemWidth = listHeight;
                _pageSetsPanel = tilePanel;
            }
        }

        private void StyleSelector_Click(object sender, RoutedEventArgs e)
        {
            // Use a safe cast here
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            if (element != null)
            {
                // We need a safe cast to get the model
                PhotoBookBottomTrayModeViewModel trayMode = element.DataContext as PhotoBookBottomTrayModeViewModel;

                if (trayMode != null)
                {
                    MyController.BottomTrayModeTapped(trayMode);

                    ScrollSelectionIntoView();
                }
            }
        }
        private void Page_Click(object sender, RoutedEventArgs e)
        {
            IPhotoBookPageViewModel page = ((FrameworkElement)e.OriginalSource).DataContext as IPhotoBookPageViewModel;

            if (page != null)
            {
                MyController.PageTapped(page);
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Autoscroll the page set tray so the selected page set is in view.
        /// Only performed the first time, or when the page set has changed.
        /// </summary>
        private void ScrollSelectionIntoView()
        {
            try
            {
                if (!_initialPageScrolledToSelection || _pageSetChanged)
                {
                    if (MyController.PageSets.Count > 0)
                    {

                        // Determine the offset for the required pageset based on its index.
                        int offset = MyController.CurrentPageSetIndex - MyController.PageSets[0].PageSetIndex;
                        int hOffset = CalculateHorizontalOffset(PageSetThumbnailsItemsControl, _pageSetsPanel, _pageSetsScrollViewer, offset);


                        if (_pageSetsScrollViewer != null && hOffset >= 0.0)
                        {
                            _pageSetsScrollViewer.ScrollToHorizontalOffset(hOffset);
                        }
                    }
                }
                _initialPageScrolledToSelection = true;
            }
            catch { /* do nothing */ }
        }

        /// <summary>
        /// Calculates the horizontal offset of the start of the row of visible items that holds the given item index
        /// </summary>
        private int CalculateHorizontalOffset(ItemsControl itemsControl, VirtualizingTilePanel panel, ScrollViewer scrollViewer, int itemIndex)
        {
            int offset = 0;
            if (itemsControl != null && panel != null && scrollViewer != null && scrollViewer.ExtentHeight > 0)
            {
                int itemsPerRow = (int)Math.Floor(itemsControl.ActualWidth / panel.ItemWidth);
                offset = (int)Math.Round((int)Math.Floor((double)itemIndex / (double)itemsPerRow) * itemsPerRow * panel.ItemWidth);
            }
            return offset;
        }
    }
}
