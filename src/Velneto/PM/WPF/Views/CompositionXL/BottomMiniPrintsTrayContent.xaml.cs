/*
 * Code-behind for a tray that links its DataContext controller to two horizontally scrolling tile
 * panels: a selected-set strip and a prints thumbnail strip. Activate hooks the controller's
 * scroll and print-change events, removing each handler first so repeated calls leave one
 * subscription, and Deactivate unhooks them. Loaded handlers capture the scroll viewers and
 * panels, which stay null until those events fire. Horizontal scrolling of the selected set is
 * turned into a first-visible item index for the controller, and the prints strip is scrolled to
 * the current print whenever the _scrollToSelection flag is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Models.CompositionXL;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows.Threading;
using static Velneto.PM.WPF.ModelsXL.CompositionXL.FormMiniPrintsModelXL;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for BottomMiniPrintsTrayContent.xaml
    /// </summary>
    public partial class BottomMiniPrintsTrayContent : UserControl
    {
        /// <summary>
        /// Set by PicturesScrollViewer_Loaded; while null, ScrollToEnd and ScrollToBeginning do
        /// nothing.
        /// </summary>
        private ScrollViewer _selectedSetcrollViewer;
        private VirtualizingTilePanel _selectedSetPanel;
        private ScrollViewer _printsScrollViewer;
        private VirtualizingTilePanel _printsPanel;

        /// <summary>
        /// While true, the next ScrollSelectionIntoView on a non-empty print list scrolls the
        /// prints strip and clears it; only PrintChanged sets it again, so it starts true for the
        /// first activation.
        /// </summary>
        private bool _scrollToSelection = true;

        public BottomMiniPrintsTrayContent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ends by trying to scroll to the current print, which only happens if the flag is still
        /// set.
        /// </summary>
        public void Activate()
        {
            if (MyController != null)
            {
                MyController.ScrollPictureTrayToEnd -= MyController_ScrollPictureTrayToEnd; //- to make sure it is only subscribed once
                MyController.ScrollPictureTrayToEnd += MyController_ScrollPictureTrayToEnd;
                MyController.ScrollPictureTrayToBeginning -= MyController_ScrollPictureTrayToBeginning; //- to make sure it is only subscribed once
                MyController.ScrollPictureTrayToBeginning += MyController_ScrollPictureTrayToBeginning;
                // Same remove-then-add pattern as above, so a second Activate does not double the
                // handlers.
                MyController.NotifyScrollPosition -= MyController_NotifyScrollPosition; 
                MyController.NotifyScrollPosition += MyController_NotifyScrollPosition;
                MyController.PrintChanged -= MyController_PrintChanged;
                MyController.PrintChanged += MyController_PrintChanged;
            }

            ScrollSelectionIntoView();
        }

        public void Deactivate()
        {
            if (MyController != null)
            {
                MyController.ScrollPictureTrayToEnd -= MyController_ScrollPictureTrayToEnd;
                MyController.ScrollPictureTrayToBeginning -= MyController_ScrollPictureTrayToBeginning;
                MyController.NotifyScrollPosition -= MyController_NotifyScrollPosition;
                MyController.PrintChanged -= MyController_PrintChanged;
            }
        }

        public void ScrollToEnd()
        {
            if (_selectedSetcrollViewer != null)
                _selectedSetcrollViewer.ScrollToRightEnd();
        }

        public void ScrollToBeginning()
        {
            if (_selectedSetcrollViewer != null)
                _selectedSetcrollViewer.ScrollToLeftEnd();
        }

        public ScrollViewer GetSelectedSetScrollViewer()
        {
            return _selectedSetcrollViewer;
        }

        /// <summary>
        /// Read from DataContext on every access, so it follows DataContext changes and is null
        /// when the context is another type.
        /// </summary>
        private FormMiniPrintsCompositionXL.IController MyController
        {
            get { return this.DataContext as FormMiniPrintsCompositionXL.IController; }
        }

        private void MyController_ScrollPictureTrayToEnd()
        {
            ScrollToEnd();
        }

        private void MyController_ScrollPictureTrayToBeginning()
        {
            ScrollToBeginning();
        }

        private void MyController_NotifyScrollPosition()
        {
            double offset = _selectedSetcrollViewer.HorizontalOffset;

            // Requests one unit ahead, then one behind; the viewer ends one unit left of the
            // starting offset, a nonzero horizontal change that makes SelectedSet_ScrollChanged
            // report the first image again.
            _selectedSetcrollViewer.ScrollToHorizontalOffset(offset + 1);
            _selectedSetcrollViewer.ScrollToHorizontalOffset(offset - 1);
        }

        private void MyController_PrintChanged(MiniPrintsProductViewModel printModel)
        {
            _scrollToSelection = true;
            ScrollSelectionIntoView();
        }

        //this code calculates the first image to be shown in the grid
        //based on the scroll position
        private void SelectedSet_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Vertical-only changes and resizes with no horizontal movement are ignored.
            if (_selectedSetPanel != null && Math.Abs(e.HorizontalChange) > 0)
            {
                // Example: offset 300 of extent 1200 gives 0.25; with 40 items the floor gives
                // first index 10.
                double scrollValue = e.HorizontalOffset / e.ExtentWidth;
                double firstItemIndex = Math.Floor(SelectedSetItemsControl.Items.Count * scrollValue);

                FormMiniPrintsCompositionXL.IController myController = this.DataContext as FormMiniPrintsCompositionXL.IController;
                if (myController != null)
                {
                    myController.SetFirstImage((int)firstItemIndex);
                }
            }
        }

        private void PicturesScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            //store a reference to the scroll viewer so we can scroll to end and beginning whenever needed
            _selectedSetcrollViewer = sender as ScrollViewer;
        }

        private void selectedSetTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedSetPanel = sender as VirtualizingTilePanel;

            if (_selectedSetPanel != null)
            {
                // Example: width 1000 and item width 120 give ceil 8.33 = 9 plus 1 = 10; height
                // 250 and item height 120 give floor 2, so 20 tiles are sent as the window size.
                int numRow = (int)Math.Ceiling(ActualWidth / _selectedSetPanel.ItemWidth) + 1;
                int numCol = (int)Math.Floor(ActualHeight / _selectedSetPanel.ItemHeight);

                int numTiles = numRow * numCol;

                FormMiniPrintsCompositionXL.IController myController = this.DataContext as FormMiniPrintsCompositionXL.IController;
                if (myController != null)
                {
                    myController.SetScrollModeWindowSize(numTiles, 0);
                }
            }
        }

        private void PrintsScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _printsScrollViewer = sender as ScrollViewer;
        }

        private void printsTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _printsPanel = sender as VirtualizingTilePanel;
        }

        private void StyleSelector_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement data = e.OriginalSource as FrameworkElement;
            if (data != null)
            {
                MiniPrintsBottomTrayModeViewModel modelVM = data.DataContext as MiniPrintsBottomTrayModeViewModel;

                if (modelVM != null)
                {
                    // The scroll that follows only moves the strip if the flag is still set.
                    MyController.BottomTrayModeTapped(modelVM);
                    ScrollSelectionIntoView();
                }
            }
        }

        private void ScrollSelectionIntoView()
        {
            try
            {
                // Any exception here, including one from a null controller, is swallowed by the
                // empty catch.
                if (_scrollToSelection && MyController.Prints.Count > 0)
                {
                    int offset = CalculateHorizontalOffset(PrintsThumbnailsItemsControl, _printsPanel, _printsScrollViewer, MyController.CurrentPrintIndex);
                    if (_printsScrollViewer != null && offset >= 0)
                    {
                        _printsScrollViewer.ScrollToHorizontalOffset(offset);
                    }
                    // Cleared even when the viewer was not yet loaded and no scroll happened.
                    _scrollToSelection = false;
                }
            }
            catch
            {
            }
        }

        private int CalculateHorizontalOffset(ItemsControl itemsControl, VirtualizingTilePanel panel, ScrollViewer scrollViewer, int itemIndex)
        {
            int offset = 0;

            // Returns 0 when a part is missing or the viewer has no extent height yet.
            if (itemsControl != null && panel != null && scrollViewer != null && scrollViewer.ExtentHeight > 0)
            {
                int numItemsPerRow = (int)Math.Floor(itemsControl.ActualWidth / panel.ItemWidth);
                // Scrolls to the start of the item's row. Example: width 700 and item width 100
                // give 7 per row; index 15 is in row floor(15/7) = 2, so the offset is 2 × 7 × 100
                // = 1400.
                offset = (int)Math.Round(((int)Math.Floor((double)itemIndex / (double)numItemsPerRow) * numItemsPerRow * panel.ItemWidth));
            }

            return offset;
        }
    }
}
