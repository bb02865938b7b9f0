using System;
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Views.CompositionXL.Common;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The selected set tray at the bottom of the XL composition pages (canvas, calendar, multi panel): the
    /// pictures to drag onto the product. Its controller (DataContext, an IBottomTrayContent) learns which
    /// thumbnails are in view (SetScrollModeWindowSize, SetFirstImage) and asks it to scroll to its end.
    /// The page calls Activate when it enters and Deactivate when it leaves.
    /// </summary>
    public partial class BottomTrayContent : UserControl
    {
        private ScrollViewer _selectedSetScrollViewer;
        private VirtualizingTilePanel _selectedSetPanel;
        private IBottomTrayContent _activeController;

        public BottomTrayContent()
        {
            InitializeComponent();
        }

        private IBottomTrayContent MyController
        {
            get { return DataContext as IBottomTrayContent; }
        }

        public void Activate()
        {
            Deactivate();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.ScrollPictureTrayToEnd += MyController_ScrollPictureTrayToEnd;
            }
        }

        public void Deactivate()
        {
            if (_activeController != null)
            {
                _activeController.ScrollPictureTrayToEnd -= MyController_ScrollPictureTrayToEnd;
                _activeController = null;
            }
        }

        public ScrollViewer GetSelectedSetScrollViewer()
        {
            return _selectedSetScrollViewer;
        }

        private void MyController_ScrollPictureTrayToEnd()
        {
            if (_selectedSetScrollViewer != null)
            {
                _selectedSetScrollViewer.ScrollToRightEnd();
            }
        }

        private void SelectedSet_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_selectedSetPanel != null && Math.Abs(e.HorizontalChange) > 0 && e.ExtentWidth > 0 && MyController != null)
            {
                // the share of the set left of the view gives the first visible picture
                double left = e.HorizontalOffset / e.ExtentWidth;
                MyController.SetFirstImage((int)Math.Floor(SelectedSetItemsControl.Items.Count * left));
            }
        }

        private void PicturesScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedSetScrollViewer = sender as ScrollViewer;
        }

        private void selectedSetTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _selectedSetPanel = sender as VirtualizingTilePanel;
            if (_selectedSetPanel != null && MyController != null && _selectedSetPanel.ItemWidth > 0 && _selectedSetPanel.ItemHeight > 0)
            {
                int numVisible = (int)Math.Ceiling(ActualWidth / _selectedSetPanel.ItemWidth) + 1;
                int numRows = Math.Max(1, (int)Math.Floor(ActualHeight / _selectedSetPanel.ItemHeight));
                MyController.SetScrollModeWindowSize(numVisible * numRows, 0);
            }
        }
    }
}
