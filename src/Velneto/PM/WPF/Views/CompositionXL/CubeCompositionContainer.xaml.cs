/*
 * Ties the cube page to the controller in its DataContext. Entering gives that controller the cube
 * editor, subscribes to its message requests and activates the picture tray, and leaving undoes
 * these steps in reverse. A left-button release inside the tray is traced up to its thumbnail, and
 * that thumbnail's picture model goes to the controller.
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
    /// The page of the XL photo cube composition (FormCubeCompositionXL): the composition editor of the cube's
    /// faces, which it hands to its controller, and the picture tray below; a tapped picture goes to the
    /// controller (ImageTapped), whose messages it shows.
    /// </summary>
    public partial class CubeCompositionContainer : UserControl
    {
        /// <summary>
        /// The controller subscribed at entry, kept so that leaving unsubscribes from that same
        /// controller even if DataContext has changed since.
        /// </summary>
        private FormCubeCompositionXL.IController _activeController;

        public CubeCompositionContainer()
        {
            InitializeComponent();
        }

        private FormCubeCompositionXL.IController MyController
        {
            get { return DataContext as FormCubeCompositionXL.IController; }
        }

        public void EnteringForm()
        {
            // Drops any earlier subscription first, so a second entry without a leave does not
            // attach the handler twice.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.WPFImaCompositionEditor = CubeEditor;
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
                msg.AutoDismissSeconds = 60;
                msg.ShowDialog();
            }
        }

        private void PictureTray_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The event source can be any element inside a thumbnail, so the walk up the visual
            // tree finds the enclosing thumbnail; a release outside any thumbnail gives null and
            // is ignored.
            SelectedSetThumbnail thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(e.OriginalSource as DependencyObject);
            SelectionImageViewModel image = thumbnail != null ? thumbnail.DataContext as SelectionImageViewModel : null;
            if (image != null && MyController != null)
            {
                MyController.ImageTapped(image);
            }
        }
    }
}
