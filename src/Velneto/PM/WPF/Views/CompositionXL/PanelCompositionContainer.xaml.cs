/*
 * Connects the panel composition page to the controller in its DataContext. EnteringForm binds
 * that controller: it gives the controller the panel editor and the editor's offset within this
 * control, and subscribes to its message requests. LeavingForm removes that subscription. The
 * bound controller is kept in _activeController, so LeavingForm unsubscribes from the same object
 * even if DataContext has changed since. Editor resizes are forwarded only while a controller is
 * bound, whereas picture taps go to whatever controller DataContext holds at the time.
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
    /// The page of the XL panel composition (FormPanelCompositionXL: decoupage panels, DIY ornaments, coasters...):
    /// the composition editor of the panel, which it hands to its controller with its place on the page, and the
    /// picture tray below; a tapped picture goes to the controller (ImageTapped), whose messages it shows.
    /// </summary>
    public partial class PanelCompositionContainer : UserControl
    {
        /// <summary>
        /// The controller subscribed to in EnteringForm. It is null before entering and after
        /// leaving, which is what stops resize forwarding.
        /// </summary>
        private FormPanelCompositionXL.IController _activeController;

        public PanelCompositionContainer()
        {
            InitializeComponent();
        }

        private FormPanelCompositionXL.IController MyController
        {
            get { return DataContext as FormPanelCompositionXL.IController; }
        }

        public void EnteringForm()
        {
            // Unbinding first keeps a repeated EnteringForm from attaching the message handler a
            // second time.
            LeavingForm();
            _activeController = MyController;
            if (_activeController != null)
            {
                _activeController.MyWpfEditor = PanelEditor;
                // The editor's top-left corner in this control's coordinates, taken once at entry.
                // For example, it is (0, 120) if the editor sits 120 units below the top.
                _activeController.WpfEditorLocation = PanelEditor.TranslatePoint(new Point(0, 0), this);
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

        private void PanelEditor_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_activeController != null)
            {
                _activeController.EditorResized();
            }
        }

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.DataContext = model;
                // The message closes by itself after 60 seconds if nobody answers it, and
                // ShowDialog blocks until it closes.
                msg.AutoDismissSeconds = 60;
                msg.ShowDialog();
            }
        }

        private void PictureTray_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The tap can land on any element inside a thumbnail's template, so the thumbnail is
            // found by walking up from the original source.
            SelectedSetThumbnail thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(e.OriginalSource as DependencyObject);
            SelectionImageViewModel image = thumbnail != null ? thumbnail.DataContext as SelectionImageViewModel : null;
            if (image != null && MyController != null)
            {
                MyController.ImageTapped(image);
            }
        }
    }
}
