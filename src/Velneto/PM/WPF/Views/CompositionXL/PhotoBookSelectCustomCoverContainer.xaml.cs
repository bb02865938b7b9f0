using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for PhotoBookSelectCustomCoverContainer.xaml
    /// </summary>
    public partial class PhotoBookSelectCustomCoverContainer : UserControl
    {
        bool _initialCoverScrolledToSelection = false;
        ScrollViewer _coversScrollViewer;
        WrapPanel _coversPanel;

        #region Constructor / Properties

        public PhotoBookSelectCustomCoverContainer()
        {
            InitializeComponent();
        }

        private FormPhotoBookSelectCustomCoverXL.IController MyController
        {
            get
            {
                return DataContext as FormPhotoBookSelectCustomCoverXL.IController;
            }
        }

      
        #endregion

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.DataContext = model;
                msg.AutoDismissSeconds = 60;
                msg.ShowDialog();
            }
        }

        public void AttachEvents()
        {
            MyController.ShowMessageBox += Controller_ShowMessageBox;
            Dispatcher.BeginInvoke(new Action(delegate
            {
                ScrollHelper.ScrollSelectionIntoView(CoversThumbnailsItemsControl, MyController.SelectedCustomCover);
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        public void DetachEvents()
        {
            MyController.ShowMessageBox -= Controller_ShowMessageBox;
        }

        /// <summary>
        /// We need to know when the scroll viewer has been created so
        /// we can use it to scroll the initial selection into view
        /// </summary>
        void CoversScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            _coversScrollViewer = sender as ScrollViewer;
        }

        void coversTilePanel_Loaded(object sender, RoutedEventArgs e)
        {
            _coversPanel = sender as WrapPanel;

            // Ensure thumbnails for 8x8s are not distorted.
            if (MyController.CurrentProductId.Contains("8x8"))
            {
                _coversPanel.ItemHeight = 280;
            }
        }

        /// <summary>
        /// Occurs when a cover thumbnail is clicked on or tapped
        /// </summary>
        void Cover_Click(object sender, RoutedEventArgs e)
        {
            // Tell the controller that someone clicked on a cover..
            var cover = (sender as FrameworkElement).DataContext as PhotoBookCustomCoverViewModel;
            if (cover != null)
            {
                MyController.CoverTapped(cover);
                ScrollHelper.ScrollSelectionIntoView(CoversThumbnailsItemsControl, cover);
            }
        }

        /// <summary>
        /// Ensures the current selection (which isn't necessarily index 0)
        /// gets scrolled into view. Only to be called on initial start up.
        /// </summary>
        private void ScrollSelectionIntoView()
        {
            if (MyController.SelectedCustomCover != null && !_initialCoverScrolledToSelection)
            {
                int coverIndex = MyController.Covers.IndexOf(MyController.SelectedCustomCover);
                int offset = CalculateVerticalOffset(CoversThumbnailsItemsControl, _coversPanel, _coversScrollViewer, coverIndex);
                if (_coversScrollViewer != null && offset >= 0)
                {
                    _coversScrollViewer.ScrollToVerticalOffset(offset);
                }
            }

            _initialCoverScrolledToSelection = true;
        }

        /// <summary>
        /// Calculates the vertical offset to scroll to so the item at the specified index will be visible.
        /// </summary>
        /// <param name="itemsControl">The Scroll Viewer's ItemsControl.</param>
        /// <param name="panel">The Scroll Viewer's ItemsPanel.</param>
        /// <param name="scrollViewer">The ScrollViewer.</param>
        /// <param name="itemIndex">The Index of the item to position into view (0 Based) eg on a scale of 0 -> Count-1</param>
        /// <returns>The Offset value (in pixels) to Scroll the View.</returns>
        private int CalculateVerticalOffset(ItemsControl itemsControl, WrapPanel panel, ScrollViewer scrollViewer, int itemIndex)
        {
            int offset = 0;
            if (itemsControl != null && panel != null && scrollViewer != null && scrollViewer.ExtentHeight > 0)
            {
                // WrapPanel does not expose the number of items per line, so it needs to be calculated.
                int nItemsPerLine = (int)Math.Floor(itemsControl.ActualWidth / panel.ItemWidth);

                offset = (int)Math.Round((int)(Math.Floor((double)itemIndex / (double)nItemsPerLine)) * panel.ItemHeight);
            }

            return offset;
        }
    }
}
