/*
 * Hosts the photo tile composition page and passes its input to the controller found in the
 * DataContext. Button clicks move between tiles, and a tap in the picture tray is traced up to its
 * thumbnail and handed on as that picture. Message requests from the controller are shown as modal
 * kiosk message windows. EnteringForm and LeavingForm must bracket each visit, since they
 * subscribe to and unsubscribe from the controller and activate and deactivate the picture tray.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The page of the photo tile composition (FormPhotoTileComposition): the previous/next tile buttons and the
    /// picture tray below; a tapped picture goes to the controller (ImageTapped), whose messages it shows.
    /// </summary>
    public partial class PhotoTileCompositionContainer : UserControl
    {
        /// <summary>
        /// The controller that was subscribed to, kept apart from DataContext so LeavingForm can
        /// still unsubscribe from it after the DataContext has changed.
        /// </summary>
        private FormPhotoTileComposition.IController _activeController;

        public PhotoTileCompositionContainer()
        {
            InitializeComponent();
        }

        private FormPhotoTileComposition.IController MyController
        {
            get { return DataContext as FormPhotoTileComposition.IController; }
        }

        public void EnteringForm()
        {
            // Undoes any earlier subscription first, so entering twice never attaches the handler
            // twice.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.ShowMessageBox += Controller_ShowMessageBox;
            }
            PictureTray.Activate();
        }

        public void LeavingForm()
        {
            PictureTray.Deactivate();
            if (_activeController != null)
            {
                _activeController.ShowMessageBox -= Controller_ShowMessageBox;
                _activeController = null;
            }
        }

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.DataContext = model;
                // The window closes on its own after 60 seconds, and ShowDialog blocks until then
                // or until it is dismissed.
                msg.AutoDismissSeconds = 60;
                msg.ShowDialog();
            }
        }

        private void PreviousTileButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null)
            {
                MyController.PreviousTile();
            }
        }

        private void NextTileButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null)
            {
                MyController.NextTile();
            }
        }

        private void PictureTray_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Taps outside any thumbnail, or on one with no picture model, are ignored.
            SelectedSetThumbnail thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(e.OriginalSource as DependencyObject);
            SelectionImageViewModel image = thumbnail != null ? thumbnail.DataContext as SelectionImageViewModel : null;
            if (image != null && MyController != null)
            {
                MyController.ImageTapped(image);
            }
        }
    }
}
