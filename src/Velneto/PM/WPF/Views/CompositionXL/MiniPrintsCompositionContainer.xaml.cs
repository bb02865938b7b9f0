/*
 * WPF page of the mini prints composition that forwards button clicks and picture-tray taps to the
 * controller in its DataContext and shows the controller's message boxes. EnteringForm first runs
 * LeavingForm so a repeated entry never subscribes twice. It then remembers the current controller
 * for ShowMessageBox and activates the picture tray. LeavingForm reverses both using that
 * remembered controller, so the handler is removed even if the DataContext has since changed.
 * EnteringForm2 is a separate, later step that hands the visual layout editor to the controller
 * and its layout controller. Each click handler re-reads the DataContext before acting.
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
    /// The page of the mini prints composition (FormMiniPrintsCompositionXL): the print's visual layout editor, which
    /// it hands to the controller and its layout controller once the form has finished its activation (EnteringForm2),
    /// the previous/next print, quantity, add and delete buttons, and the picture tray below; a tapped picture goes to
    /// the controller (ImageTapped), whose messages it shows.
    /// </summary>
    public partial class MiniPrintsCompositionContainer : UserControl
    {
        /// <summary>
        /// The controller that holds the ShowMessageBox subscription, kept apart from MyController
        /// because the DataContext can change between entering and leaving.
        /// </summary>
        private FormMiniPrintsCompositionXL.IController _activeController;

        public MiniPrintsCompositionContainer()
        {
            InitializeComponent();
        }

        private FormMiniPrintsCompositionXL.IController MyController
        {
            // Null when there is no DataContext or it is of another type, which every handler
            // checks.
            get { return DataContext as FormMiniPrintsCompositionXL.IController; }
        }

        public void EnteringForm()
        {
            // Drops any earlier subscription and deactivates the tray before subscribing again.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.ShowMessageBox += Controller_ShowMessageBox;
            }
            PictureTray.Activate();
        }

        public void EnteringForm2()
        {
            if (MyController != null)
            {
                // The layout controller gets the editor only when present; the controller itself
                // always gets it.
                if (MyController.MyLayoutController != null)
                {
                    MyController.MyLayoutController.WPFVisualLayoutEditor = _wpfVisualLayout;
                }
                MyController.WPFVisualLayoutEditor = _wpfVisualLayout;
            }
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
                // Each message gets a new modal window that closes itself after 60 seconds;
                // ShowDialog blocks this handler until then. A null model shows nothing.
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.DataContext = model;
                msg.AutoDismissSeconds = 60;
                msg.ShowDialog();
            }
        }

        private void PrevPrintButton_Click(object sender, RoutedEventArgs e)
        {
            // The Can flag is checked again here, so a click with no previous print does nothing.
            if (MyController != null && MyController.CanPrev)
            {
                MyController.PrevPrint();
            }
        }

        private void NextPrintButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null && MyController.CanNext)
            {
                MyController.NextPrint();
            }
        }

        private void DecrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null && MyController.CanDecrementQuantity)
            {
                MyController.DecrementQuantity();
            }
        }

        private void IncrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null && MyController.CanIncrementQuantity)
            {
                MyController.IncrementQuantity();
            }
        }

        private void AddPrintButton_Click(object sender, RoutedEventArgs e)
        {
            // Add and delete have no Can check here and leave the decision to the controller.
            if (MyController != null)
            {
                MyController.AddPrint();
            }
        }

        private void DeletePrintButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null)
            {
                MyController.DeleteCurrentPrint();
            }
        }

        private void PictureTray_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The event's source may be an element inside a thumbnail, so the search walks up to
            // the SelectedSetThumbnail whose DataContext holds the image; releases outside a
            // thumbnail, or on one with another DataContext type, are ignored.
            SelectedSetThumbnail thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(e.OriginalSource as DependencyObject);
            SelectionImageViewModel image = thumbnail != null ? thumbnail.DataContext as SelectionImageViewModel : null;
            if (image != null && MyController != null)
            {
                MyController.ImageTapped(image);
            }
        }
    }
}
