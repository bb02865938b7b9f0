/*
 * Code-behind for a WPF user control with two lists, a folder list and a file list. Both lists
 * share the same snap-to-row scrolling: a page-sized scroll made with the mouse held down is
 * animated to the nearest 75-unit row boundary. The animation goes through a dependency property
 * on the control, whose change callback moves the inner ScrollViewer. The file list can also be
 * sorted through sort buttons. Preview requests from the controller open a modal PDF preview
 * dialog, which HandleTimeout can close from outside.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Interaction logic for DocumentSelectionContainer.xaml
    /// </summary>
    public partial class DocumentSelectionContainer : UserControl
    {
        private DocumentPreviewDialog _previewDialog;

        /// <summary>
        /// Closing the dialog ends the blocking ShowDialog call in vm_PreviewFile, which then
        /// disposes it and hides the preview overlay. When no preview is open the field is null and
        /// this does nothing.
        /// </summary>
        public void HandleTimeout()
        {
            if (_previewDialog != null)
            {
                _previewDialog.Close();
            }
        }
        
        public DocumentSelectionContainer()
        {
            this.InitializeComponent();
            Loaded += DocumentSelectionContainer_Loaded;
            Unloaded += DocumentSelectionContainer_Unloaded;
        }

        void DocumentSelectionContainer_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            FormDocumentSelectionXLController vm = DataContext as FormDocumentSelectionXLController;
            if (vm != null)
            {
                vm.PreviewFile += vm_PreviewFile;
                if (vm.ActiveSort != null)
                {
                    // Applies the controller's current sort when the view opens, so the file list
                    // starts in the order sortButton_Click last chose.
                    _fileScroller.Items.SortDescriptions.Add(new SortDescription(vm.ActiveSort.SortField,
                                                                                 vm.ActiveSort.SortDirection));
                }
            }
        }

        void DocumentSelectionContainer_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both handlers are removed here, so once the control has unloaded, a later Loaded no
            // longer subscribes to PreviewFile or reapplies the sort.
            Loaded -= DocumentSelectionContainer_Loaded;
            Unloaded -= DocumentSelectionContainer_Unloaded;
            FormDocumentSelectionXLController vm = DataContext as FormDocumentSelectionXLController;
            if (vm != null)
            {
                vm.PreviewFile -= vm_PreviewFile;
            }
        }

        #region PopolumItems

        /// <summary>
        /// Row height, in device-independent units, that GetNearestRowOffset rounds the folder
        /// list's offset to.
        /// </summary>
        private const double FOLDER_CHILD_HEIGHT = 75.0;
        private ScrollViewer _folderScrollViewer;
        public ScrollViewer FolderScrollViewer
        {
            get
            {
                // Looks up the ScrollViewer inside the _folderScroller template once and caches
                // it. If it is not found yet, the next read searches again.
                if (_folderScrollViewer == null)
                {
                    _folderScrollViewer = UIHelper.FindChild<ScrollViewer>(_folderScroller, null);
                }
                return _folderScrollViewer;
            }
        }

        /// <summary>
        /// Vertical change from the latest ScrollChanged event; it is reset to zero once a snap
        /// starts.
        /// </summary>
        private double _folderScrollChange;
        /// <summary>
        /// Set while a mouse button is down on the folder list; the snap logic only runs while this
        /// is true.
        /// </summary>
        private bool _mouseDownOnFolderScrollViewer;
        /// <summary>
        /// The animation and its storyboard are created on the first snap and reused after that.
        /// </summary>
        private DoubleAnimation _folderScrollViewerAnimation;
        private Storyboard _folderListBoxStoryboard;

        /// <summary>
        /// FolderScrollViewerVerticalOffset Dependency Property
        /// </summary>
        public static DependencyProperty FolderScrollViewerVerticalOffsetProperty = DependencyProperty.Register(
            "FolderScrollViewerVerticalOffset",
            typeof(double),
            typeof(DocumentSelectionContainer),
            new PropertyMetadata(OnFolderScrollViewerVerticalOffsetChanged));

        /// <summary>
        /// Gets or sets the vertical offset of the folder list scroll viewer.
        /// </summary>
        public double FolderScrollViewerVerticalOffset
        {
            get { return (double)GetValue(FolderScrollViewerVerticalOffsetProperty); }
            set { SetValue(FolderScrollViewerVerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Handles changes to the FolderScrollViewerVerticalOffset property.
        /// </summary>
        public static void OnFolderScrollViewerVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // ScrollViewer.VerticalOffset is read-only, so the storyboard animates this property
            // instead. Each animated value is forwarded through ScrollToVerticalOffset.
            var dsc = d as DocumentSelectionContainer;
            if (dsc != null && dsc.FolderScrollViewer != null)
            {
                dsc.FolderScrollViewer.ScrollToVerticalOffset((double)e.NewValue);
            }
        }

        private void folderScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Events that only change the horizontal offset or extent are ignored.
            if (e.VerticalChange == 0) return;

            _folderScrollChange = e.VerticalChange;
            // This checks the cached field rather than the property, so the snap only runs once
            // FolderScrollViewer has been read at least once. A change whose size equals the
            // viewer's height is a page-sized jump. For example, with ActualHeight 300 and the
            // mouse held, a change of -300 at offset 310 snaps to row 4, and the list animates
            // from 310 to 300 over 150 ms.
            if (_folderScrollViewer != null
                && _mouseDownOnFolderScrollViewer
                && Math.Abs(_folderScrollChange) == _folderScrollViewer.ActualHeight)
            {
                var offset = GetNearestRowOffset(0, _folderScrollViewer, FOLDER_CHILD_HEIGHT);
                _folderScrollChange = 0;
                AnimateFolderScrollViewer(_folderScrollViewer.VerticalOffset, offset, 150);
            }
        }

        private void folderScrollViewer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownOnFolderScrollViewer = true;
        }

        private void folderScrollViewer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _mouseDownOnFolderScrollViewer = false;
        }

        private void folderButton_TouchDown(object sender, TouchEventArgs e)
        {
            // While a finger is on a folder button, touch panning is turned off so the list does
            // not scroll under the tap. If TouchUp never arrives, panning stays off.
            if (_folderScrollViewer != null)
            {
                _folderScrollViewer.PanningMode = PanningMode.None;
            }
        }

        private void folderButton_TouchUp(object sender, TouchEventArgs e)
        {
            if (_folderScrollViewer != null)
            {
                _folderScrollViewer.PanningMode = PanningMode.VerticalOnly;
            }
        }

        /// <summary>
        /// Rebuilding the animation is avoided. Only Duration, From and To are updated before Begin
        /// restarts the storyboard. QuinticEase EaseOut starts fast and settles slowly. HoldEnd
        /// keeps the property at the target offset once the animation finishes.
        /// </summary>
        private void AnimateFolderScrollViewer(double currentOffset, double offset, double duration)
        {
            if (_folderScrollViewerAnimation == null)
            {
                _folderScrollViewerAnimation = new DoubleAnimation
                {
                    From = currentOffset,
                    To = offset,
                    FillBehavior = FillBehavior.HoldEnd,
                    EasingFunction = new QuinticEase { EasingMode = EasingMode.EaseOut },
                    Duration = TimeSpan.FromMilliseconds(duration),
                };

                _folderListBoxStoryboard = new Storyboard();
                _folderListBoxStoryboard.Children.Add(_folderScrollViewerAnimation);
                Storyboard.SetTarget(_folderScrollViewerAnimation, this);
                Storyboard.SetTargetProperty(_folderScrollViewerAnimation, new PropertyPath("FolderScrollViewerVerticalOffset"));
            }

            // This compares against the Milliseconds component of the TimeSpan, which is in the
            // range 0 to 999. For the 150 ms used here, the duration is only set once.
            if (duration != _folderScrollViewerAnimation.Duration.TimeSpan.Milliseconds)
            {
                _folderScrollViewerAnimation.Duration = TimeSpan.FromMilliseconds(duration);
            }

            _folderScrollViewerAnimation.From = currentOffset;
            _folderScrollViewerAnimation.To = offset;
            _folderListBoxStoryboard.Begin();
        }
        #endregion

        #region FileSortItems

        /// <summary>
        /// Row height that the file list's offset snaps to; it matches the folder list.
        /// </summary>
        private const double FILE_CHILD_HEIGHT = 75.0;
        private ScrollViewer _fileScrollViewer;
        public ScrollViewer FileScrollViewer
        {
            get
            {
                if (_fileScrollViewer == null)
                {
                    // The file list's ScrollViewer is found and cached in the same way as the
                    // folder one.
                    _fileScrollViewer = UIHelper.FindChild<ScrollViewer>(_fileScroller, null);
                }
                return _fileScrollViewer;
            }
        }

        /// <summary>
        /// FileScrollViewerVerticalOffset Dependency Property
        /// </summary>
        public static DependencyProperty FileScrollViewerVerticalOffsetProperty = DependencyProperty.Register(
            "FileScrollViewerVerticalOffset",
            typeof(double),
            typeof(DocumentSelectionContainer),
            new PropertyMetadata(OnFileScrollViewerVerticalOffsetChanged));

        /// <summary>
        /// Gets or sets the vertical offset of the file list scroll viewer.
        /// </summary>
        public double FileScrollViewerVerticalOffset
        {
            get { return (double)GetValue(FileScrollViewerVerticalOffsetProperty); }
            set { SetValue(FileScrollViewerVerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Handles changes to the FileScrollViewerVerticalOffset property.
        /// </summary>
        public static void OnFileScrollViewerVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Same forwarding as the folder property: animated values are pushed into the file
            // list's read-only offset.
            var dsc = d as DocumentSelectionContainer;
            if (dsc != null && dsc.FileScrollViewer != null)
            {
                dsc.FileScrollViewer.ScrollToVerticalOffset((double)e.NewValue);
            }
        }

        /// <summary>
        /// State for the file list's snapping, matching the folder fields above.
        /// </summary>
        private double _fileScrollChange;
        private bool _mouseDownOnFileScrollViewer;
        private DoubleAnimation _fileScrollViewerAnimation;
        private Storyboard _fileListBoxStoryboard;

        private void vm_PreviewFile(FileViewModel fileViewModel)
        {
            // A null file is ignored. The overlay grid is shown before ShowDialog, which blocks
            // until the dialog closes, either by the user or through HandleTimeout. After that the
            // dialog is disposed and the field is cleared, so HandleTimeout has nothing left to
            // close, and the overlay is hidden again.
            if (fileViewModel != null)
            {
                _previewDialog = new DocumentPreviewDialog(fileViewModel.FullName, fileViewModel.Name, fileViewModel.NumberOfPages);
                _previewDialog.SetupPDFViewer();
                _previewDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                _previewGrid.Visibility = Visibility.Visible;
                _previewDialog.ShowDialog();
                _previewDialog.Dispose();
                _previewDialog = null;
                _previewGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void sortButton_Click(object sender, RoutedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe != null)
            {
                // Each sort button's DataContext is a FileSortViewModel that describes one
                // sortable field.
                var item = fe.DataContext as FileSortViewModel;
                var vm = DataContext as FormDocumentSelectionXLController;
                if (item != null && vm != null)
                {
                    // Clicking the sort that is already active flips its direction, for example
                    // from Name ascending to Name descending. Clicking another sort makes it the
                    // controller's ActiveSort and keeps that item's current direction.
                    if (item.IsActive)
                    {
                        // swap direction
                        if (item.SortDirection == ListSortDirection.Ascending)
                        {
                            item.SortDirection = ListSortDirection.Descending;
                        }
                        else
                        {
                            item.SortDirection = ListSortDirection.Ascending;
                        }
                    }
                    else
                    {
                        // new sort
                        vm.ActiveSort = item;
                    }
                    // Clearing first leaves the file list sorted by exactly one key.
                    _fileScroller.Items.SortDescriptions.Clear();
                    _fileScroller.Items.SortDescriptions.Add(new SortDescription(item.SortField, item.SortDirection));
                }
            }
        }

        private void fileScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.VerticalChange == 0) return;

            _fileScrollChange = e.VerticalChange;
            // Same page-jump snap as the folder list, using the file list's cached viewer and its
            // mouse-down flag.
            if (_fileScrollViewer != null
                && _mouseDownOnFileScrollViewer
                && Math.Abs(_fileScrollChange) == _fileScrollViewer.ActualHeight)
            {
                var offset = GetNearestRowOffset(0, _fileScrollViewer, FILE_CHILD_HEIGHT);
                _fileScrollChange = 0;
                AnimateFileScrollViewer(_fileScrollViewer.VerticalOffset, offset, 150);
            }
        }

        private void fileScrollViewer_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDownOnFileScrollViewer = true;
        }

        private void fileScrollViewer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _mouseDownOnFileScrollViewer = false;
        }

        private void fileButton_TouchDown(object sender, TouchEventArgs e)
        {
            // Same as the folder buttons: panning is off while a file button is touched and turns
            // back on, vertical only, when the touch lifts.
            if (_fileScrollViewer != null)
            {
                _fileScrollViewer.PanningMode = PanningMode.None;
            }
        }

        private void fileButton_TouchUp(object sender, TouchEventArgs e)
        {
            if (_fileScrollViewer != null)
            {
                _fileScrollViewer.PanningMode = PanningMode.VerticalOnly;
            }
        }

        /// <summary>
        /// Mirrors AnimateFolderScrollViewer. A single reused animation targets
        /// FileScrollViewerVerticalOffset on this control.
        /// </summary>
        private void AnimateFileScrollViewer(double currentOffset, double offset, double duration)
        {
            if (_fileScrollViewerAnimation == null)
            {
                _fileScrollViewerAnimation = new DoubleAnimation
                {
                    From = currentOffset,
                    To = offset,
                    FillBehavior = FillBehavior.HoldEnd,
                    EasingFunction = new QuinticEase { EasingMode = EasingMode.EaseOut },
                    Duration = TimeSpan.FromMilliseconds(duration),
                };

                _fileListBoxStoryboard = new Storyboard();
                _fileListBoxStoryboard.Children.Add(_fileScrollViewerAnimation);
                Storyboard.SetTarget(_fileScrollViewerAnimation, this);
                Storyboard.SetTargetProperty(_fileScrollViewerAnimation, new PropertyPath("FileScrollViewerVerticalOffset"));
            }

            if (duration != _fileScrollViewerAnimation.Duration.TimeSpan.Milliseconds)
            {
                _fileScrollViewerAnimation.Duration = TimeSpan.FromMilliseconds(duration);
            }

            _fileScrollViewerAnimation.From = currentOffset;
            _fileScrollViewerAnimation.To = offset;
            _fileListBoxStoryboard.Begin();
        }

        #endregion

        private void _manipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking the event handled stops WPF's default boundary feedback, which shifts the
            // window when touch panning reaches the end of a list.
            e.Handled = true;
        }

        /// <summary>
        /// Returns the offset of the row nearest to the viewer's offset plus change, clamped
        /// between 0 and ExtentHeight / childHeight rows. Returns 0 when there is no viewer. Both
        /// callers pass a change of 0.
        /// </summary>
        private double GetNearestRowOffset(double change, ScrollViewer scrollViewer, double childHeight)
        {
            double retVal = 0;
            if (scrollViewer != null)
            {
                // The upper bound is not rounded. For example, an extent of 790 with 75-unit rows
                // gives 10.53, so the clamped offset can land on 790 instead of a row boundary.
                var maxRow = scrollViewer.ExtentHeight / childHeight;
                // For example, offset 340 gives 340 / 75 = 4.53, which rounds to row 5, so the
                // result is 375.
                var r = Math.Round((scrollViewer.VerticalOffset + change) / childHeight);
                r = Math.Max(0, r);
                r = Math.Min(r, maxRow);
                retVal = r * childHeight;
            }
            return retVal;
        }
    }
}
