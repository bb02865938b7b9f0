/*
 * Binds the photo book composition page to the controller in its DataContext, in a set order.
 * PreEnteringForm hands the controller both page editors' layout and composition editors.
 * EnteringForm subscribes to the controller's message and page set events and shows its current
 * page set. SetupEditors gives the left and right layout controllers their layout editors when
 * those controllers exist. ShowPageSet points each page editor at its page view model and sets the
 * previous/next buttons from CanPrev and CanNext, whether the page set comes from entry, a
 * PageSetChanged event or MyController_RefreshUI.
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
    /// The page of the XL photo book composition (FormPhotoBookCompositionXL): the left and right page editors of the
    /// current page set, whose editors it hands to the controller before the controller fills them (PreEnteringForm,
    /// SetupEditors), the previous/next page set buttons and the picture tray below. A tapped page, a deleted page and
    /// a tapped picture go to the controller, whose messages it shows.
    /// </summary>
    public partial class PhotoBookCompositionContainer : UserControl
    {
        /// <summary>
        /// The controller is kept here so LeavingForm unsubscribes both events from the object they
        /// were attached to.
        /// </summary>
        private FormPhotoBookCompositionXL.IController _activeController;

        public PhotoBookCompositionContainer()
        {
            InitializeComponent();
        }

        private FormPhotoBookCompositionXL.IController MyController
        {
            get { return DataContext as FormPhotoBookCompositionXL.IController; }
        }

        public void PreEnteringForm()
        {
            if (MyController != null)
            {
                MyController.WPFVisualLayoutEditorLeftPage = LeftPageEditor.WPFVisualLayout;
                MyController.WPFVisualLayoutEditorRightPage = RightPageEditor.WPFVisualLayout;
                MyController.WPFImaCompositionEditorLeftPage = LeftPageEditor.WPFImaCompositionEditor;
                MyController.WPFImaCompositionEditorRightPage = RightPageEditor.WPFImaCompositionEditor;
            }
        }

        public void EnteringForm()
        {
            // Unbinding first keeps repeated entries from stacking a second handler on each event.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.ShowMessageBox += Controller_ShowMessageBox;
                _activeController.PageSetChanged += Controller_PageSetChanged;
            }
            PictureTray.Activate();
            // With no controller, both editors are cleared and the navigation buttons keep their
            // previous state.
            ShowPageSet(MyController != null ? MyController.CurrentPageSet : null);
        }

        public void SetupEditors()
        {
            if (MyController != null)
            {
                // A null layout controller is skipped, so a missing side leaves its editor
                // unassigned without throwing.
                if (MyController.LeftLayoutController != null)
                {
                    MyController.LeftLayoutController.WPFVisualLayoutEditor = LeftPageEditor.WPFVisualLayout;
                }
                if (MyController.RightLayoutController != null)
                {
                    MyController.RightLayoutController.WPFVisualLayoutEditor = RightPageEditor.WPFVisualLayout;
                }
            }
        }

        /// <summary>
        /// Redraws from the controller's current page set as EnteringForm does, but without
        /// touching event subscriptions.
        /// </summary>
        public void MyController_RefreshUI()
        {
            ShowPageSet(MyController != null ? MyController.CurrentPageSet : null);
        }

        public void LeavingForm()
        {
            PictureTray.Deactivate();
            if (_activeController != null)
            {
                _activeController.ShowMessageBox -= Controller_ShowMessageBox;
                _activeController.PageSetChanged -= Controller_PageSetChanged;
                _activeController = null;
            }
        }

        private void ShowPageSet(PhotoBookPageSetViewModel pageSet)
        {
            // A null page set clears both editors' DataContext rather than leaving the previous
            // pages on screen.
            LeftPageEditor.DataContext = pageSet != null ? pageSet.LeftPage : null;
            RightPageEditor.DataContext = pageSet != null ? pageSet.RightPage : null;
            if (MyController != null)
            {
                // The buttons are updated only when a controller is present; otherwise they keep
                // their last state.
                PrevPageSetButton.IsEnabled = MyController.CanPrev;
                NextPageSetButton.IsEnabled = MyController.CanNext;
            }
        }

        private void Controller_PageSetChanged(PhotoBookPageSetViewModel pageSet)
        {
            ShowPageSet(pageSet);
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

        private void PrevPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            // CanPrev is checked again at click time because the button state only changes when
            // ShowPageSet runs.
            if (MyController != null && MyController.CanPrev)
            {
                MyController.PrevPageSet();
            }
        }

        private void NextPageSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (MyController != null && MyController.CanNext)
            {
                MyController.NextPageSet();
            }
        }

        private void PageEditor_PageTapped(object sender, RoutedEventArgs e)
        {
            // A tap accepts any IPhotoBookPageViewModel, while DeletePage below reacts only to a
            // PhotoBookPageViewModel.
            IPhotoBookPageViewModel page = ((FrameworkElement)sender).DataContext as IPhotoBookPageViewModel;
            if (page != null && MyController != null)
            {
                MyController.PageTapped(page);
            }
        }

        private void PageEditor_DeletePage(object sender, RoutedEventArgs e)
        {
            PhotoBookPageViewModel page = ((FrameworkElement)sender).DataContext as PhotoBookPageViewModel;
            if (page != null && MyController != null)
            {
                MyController.DeletePage(page);
            }
        }

        private void PictureTray_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the tapped element to its thumbnail, so a tap on any part of the
            // thumbnail counts.
            SelectedSetThumbnail thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(e.OriginalSource as DependencyObject);
            SelectionImageViewModel image = thumbnail != null ? thumbnail.DataContext as SelectionImageViewModel : null;
            if (image != null && MyController != null)
            {
                MyController.ImageTapped(image);
            }
        }
    }
}
