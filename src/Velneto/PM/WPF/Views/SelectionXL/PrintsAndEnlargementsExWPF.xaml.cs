using System.Windows;
using System.Windows.Controls;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The page of the "Ex" prints and enlargements screen (FormPrintsAndEnlargementsEx): the folders, a folder's
    /// pictures, the sizes of the picture selected, the print tray and the video extraction popup. Its data context
    /// is the screen's controller.
    /// </summary>
    public partial class PrintsAndEnlargementsExWPF : UserControl
    {
        public PrintsAndEnlargementsExWPF()
        {
            InitializeComponent();
        }

        private FormPrintsAndEnlargementsEx.IController MyController
        {
            get { return DataContext as FormPrintsAndEnlargementsEx.IController; }
        }

        private void FoldersList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionFolderViewModel folder = FoldersList.SelectedItem as SelectionFolderViewModel;
            if (folder != null && MyController != null)
            {
                MyController.FolderSelected(folder);
                FoldersList.Visibility = Visibility.Collapsed;
                FolderContentsArea.Visibility = Visibility.Visible;
            }
        }

        private void BackToFoldersButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null)
            {
                MyController.BackToFoldersRequested();
            }
            FoldersList.SelectedItem = null;
            FolderContentsArea.Visibility = Visibility.Collapsed;
            FoldersList.Visibility = Visibility.Visible;
        }

        private void FolderContentsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ImageDataViewModel item = FolderContentsList.SelectedItem as ImageDataViewModel;
            if (item == null || MyController == null)
            {
                return;
            }
            MyController.FolderContentItemSelected(item);
            if (item is SelectionVideoViewModel)
            {
                VideoExtractionPopup.DataContext = MyController;
                VideoExtractionPopup.Visibility = Visibility.Visible;
            }
        }

        private void SizeIncrement_Click(object sender, RoutedEventArgs e)
        {
            SizesPanelItemViewModel size = ((FrameworkElement)sender).DataContext as SizesPanelItemViewModel;
            if (size != null && MyController != null)
            {
                MyController.IncrementQuantity(size);
            }
        }

        private void SizeDecrement_Click(object sender, RoutedEventArgs e)
        {
            SizesPanelItemViewModel size = ((FrameworkElement)sender).DataContext as SizesPanelItemViewModel;
            if (size != null && MyController != null)
            {
                MyController.DecrementQuantity(size);
            }
        }

        /// <summary>Closes the video extraction popup</summary>
        public void VideoExtractionPopup_Close(object sender, RoutedEventArgs e)
        {
            VideoExtractionPopup.Visibility = Visibility.Collapsed;
        }
    }
}
