/*
 * Hosts the screen's WPF part in an ElementHost below a 90 px strip of the 1920×1080 form. The
 * part is a grid holding a folder list and a thumbnail list, whose items and selected indexes bind
 * two-way to the controller. On activation the view subscribes to the controller's events before
 * calling EnteringForm, and on removal it unsubscribes and stops the progress bar. It reacts to
 * those events by switching which list is visible, showing message boxes, scrolling the selected
 * item into view, refreshing thumbnails or going back. Timeouts are ignored while the controller
 * reports it is busy.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The XL prints and enlargements screen: the customer's pictures in folders, a folder's pictures as prints of the
    /// task's default size, each in the sizes and quantities the customer chooses. Its controller is the data context of
    /// the hosted WPF content: the folder tabs and folders, then the thumbnails (the selected one is the picture that the
    /// sizes and quantities apply to).
    /// </summary>
    public class FormPrintsAndEnlargementsXL : WpfKpkFormBaseXL
    {
        /// <summary>
        /// The controller of the screen, as the view drives it
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            IEnumerable FolderTabItems { get; }
            /// <summary>
            /// Two-way bound to the folder list's SelectedIndex. A tap writes the index to the
            /// controller, and a change raised by the controller moves the list's selection.
            /// </summary>
            int SelectedFolderIndex { get; set; }
            IEnumerable Thumbnails { get; }
            int SelectedIndex { get; set; }
            FORM_STATE_VIEWS StateView { get; set; }
            /// <summary>
            /// Read by HandleTimeout to hold off the screen timeout.
            /// </summary>
            bool ViewBusy { get; }
            bool MediaRemoved { get; set; }
            void StopProgressBar();
            event RotateCropBoxHandler RotateCropBox;
            event ViewStateChangedHandler ShowViewStateChanged;
            event ShowMessageBoxHandler ShowMessageBox;
            event ScrollIntoViewHandler ScrollIntoView;
            event ScrollAddedItemIntoViewHandler ScrollAddedItemIntoView;
            event ScrollFoldersIntoViewHandler ScrollFoldersIntoView;
            event RefreshThumbnailHandler RefreshThumbnails;
            event LayoutDesignChangedHandler LayoutDesignChanged;
            event NoImagesFoundHandler NoImagesFound;
        }

        private readonly LoggingHelper _log = new LoggingHelper("FormPrintsAndEnlargementsXL");
        private ElementHost _elementHost;
        private ListBox _folders;
        private ListBox _thumbnails;
        private Grid _container;

        public FormPrintsAndEnlargementsXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            ScreenTitleTextKey = "FormPrintsAndEnlargementsXL.ScreenTitle";
            InitializeComponent();
        }

        private IController MyController
        {
            get { return Controller as IController; }
        }

        /// <summary>
        /// No column or row is defined and neither list is placed, so both share the grid's single
        /// cell. Only the visibility switch in Controller_ShowViewStateChanged keeps one list from
        /// covering the other.
        /// </summary>
        private void InitializeComponent()
        {
            _folders = new ListBox();
            _folders.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("FolderTabItems"));
            _folders.SetBinding(ListBox.SelectedIndexProperty, new Binding("SelectedFolderIndex") { Mode = BindingMode.TwoWay });
            _folders.DisplayMemberPath = "FolderName";
            _thumbnails = new ListBox();
            _thumbnails.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Thumbnails"));
            _thumbnails.SetBinding(ListBox.SelectedIndexProperty, new Binding("SelectedIndex") { Mode = BindingMode.TwoWay });
            _container = new Grid();
            _container.Children.Add(_folders);
            _container.Children.Add(_thumbnails);

            _elementHost = new ElementHost();
            _elementHost.Location = new System.Drawing.Point(0, 90);
            _elementHost.Size = new System.Drawing.Size(1920, 990);
            _elementHost.Child = _container;
            SuspendLayout();
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(_elementHost);
            Name = "FormPrintsAndEnlargementsXL";
            ResumeLayout(false);
        }

        public override void KioskViewActivated()
        {
            IController controller = MyController;
            // Set before EnteringForm, so whatever the controller loads there reaches the bound
            // lists.
            _container.DataContext = controller;
            controller.ShowViewStateChanged += Controller_ShowViewStateChanged;
            controller.ShowMessageBox += Controller_ShowMessageBox;
            controller.ScrollIntoView += Controller_ScrollIntoView;
            // The added-item scroll shares the ScrollIntoView handler, so both bring the selected
            // thumbnail into view.
            controller.ScrollAddedItemIntoView += Controller_ScrollIntoView;
            controller.ScrollFoldersIntoView += Controller_ScrollFoldersIntoView;
            controller.RefreshThumbnails += Controller_RefreshThumbnails;
            controller.LayoutDesignChanged += Controller_LayoutDesignChanged;
            // A rotate or crop is handled by redrawing the thumbnails.
            controller.RotateCropBox += Controller_RefreshThumbnails;
            controller.NoImagesFound += Controller_NoImagesFound;
            controller.EnteringForm();
        }

        public override void KioskViewRemoved()
        {
            IController controller = MyController;
            if (controller != null)
            {
                // Each subscription made in KioskViewActivated is removed here, so activating the
                // view again does not attach a second copy of any handler.
                controller.ShowViewStateChanged -= Controller_ShowViewStateChanged;
                controller.ShowMessageBox -= Controller_ShowMessageBox;
                controller.ScrollIntoView -= Controller_ScrollIntoView;
                controller.ScrollAddedItemIntoView -= Controller_ScrollIntoView;
                controller.ScrollFoldersIntoView -= Controller_ScrollFoldersIntoView;
                controller.RefreshThumbnails -= Controller_RefreshThumbnails;
                controller.LayoutDesignChanged -= Controller_LayoutDesignChanged;
                controller.RotateCropBox -= Controller_RefreshThumbnails;
                controller.NoImagesFound -= Controller_NoImagesFound;
                controller.StopProgressBar();
            }
        }

        public override void HandleTimeout()
        {
            // The base timeout runs only when there is no controller or it is not busy; while
            // busy, the timeout is ignored.
            if (MyController == null || !MyController.ViewBusy)
            {
                base.HandleTimeout();
            }
        }

        // the folders show in the folder views, the thumbnails in the others
        private void Controller_ShowViewStateChanged(FORM_STATE_VIEWS newState)
        {
            // Only FolderTabView and FolderView show the folders; every other state shows the
            // thumbnails.
            bool folders = newState == FORM_STATE_VIEWS.FolderTabView || newState == FORM_STATE_VIEWS.FolderView;
            _folders.Visibility = folders ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            _thumbnails.Visibility = folders ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            // A null model shows nothing. Otherwise ShowDialog blocks until the message is closed.
            if (model != null)
            {
                KioskMessageWindowXL msg = new KioskMessageWindowXL();
                msg.DataContext = model;
                msg.ShowDialog();
            }
        }

        private void Controller_ScrollIntoView(bool alwaysScroll, double width, int rows)
        {
            // With no thumbnail selected, nothing scrolls.
            if (_thumbnails.SelectedItem != null)
            {
                _thumbnails.ScrollIntoView(_thumbnails.SelectedItem);
            }
        }

        private void Controller_ScrollFoldersIntoView()
        {
            if (_folders.SelectedItem != null)
            {
                _folders.ScrollIntoView(_folders.SelectedItem);
            }
        }

        private void Controller_RefreshThumbnails()
        {
            // Items.Refresh re-reads the bound items, so changed pictures are redrawn.
            _thumbnails.Items.Refresh();
        }

        private void Controller_LayoutDesignChanged(RootLayoutDesignOptions layout)
        {
            // Only logs the layout; the view itself does not change.
            _log.LogInfo("Layout design: {0}", layout.ToString());
        }

        // with no pictures the customer goes back
        private void Controller_NoImagesFound()
        {
            // BeginInvoke posts the call to the form's message loop. HandlePrevious therefore runs
            // after the controller's event has returned, not inside it.
            BeginInvoke(new Action(() => ((KioskFormController)Controller).HandlePrevious()));
        }

        protected override void DisposeElementHostControls()
        {
            if (_elementHost != null)
            {
                // As in the other XL forms, the grid is detached before the host is disposed, and
                // the nulled field makes a repeat call do nothing.
                _elementHost.Child = null;
                _elementHost.Dispose();
                _elementHost = null;
            }
        }
    }
}
