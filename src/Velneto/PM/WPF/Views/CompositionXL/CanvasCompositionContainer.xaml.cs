/*
 * Hosts the canvas editor and bottom tray, connects controller events while the form is active,
 * forwards image taps, and lets the user drag a thumbnail from the selected set onto the canvas
 * with mouse or touch. A press runs a hit test, and TestAndDoDragWindow may build a
 * half-transparent borderless window showing the thumbnail; move and release handlers are attached
 * only then, and a timer shows the window after a short delay. Moves keep the window under the
 * pointer, and release closes it. It then hit-tests the drop point, and VerifyAndAddImage hands
 * the model to the controller if the drop landed on the canvas editor. The fields _dragDropModel,
 * _dragWindow and _dragging carry the drag state between these handlers, and each release resets
 * it.
 */
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows.Threading;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for Canvas.xaml
    /// </summary>
    public partial class CanvasCompositionContainer : UserControl
    {
        // drag/drop variables
        SelectionImageViewModel _dragDropModel;
        /// <summary>
        /// Floating window that follows the pointer during a drag; null when no drag is in
        /// progress, created in TestAndDoDragWindow and closed on release.
        /// </summary>
        Window _dragWindow;
        /// <summary>
        /// Pending delay before the drag window appears; non-null only while that delay is running.
        /// </summary>
        DispatcherTimer _showDragWindowTimer;
        /// <summary>
        /// Set when a drag starts and cleared in VerifyAndAddImage; while true, TestAndDoDragWindow
        /// refuses to start another drag.
        /// </summary>
        bool _dragging = false;

        LoggingHelper _logger;

        /// <summary>
        /// Recorded at every touch down so touch move can measure how far the finger has travelled
        /// and release the right device's capture.
        /// </summary>
        private TouchDevice _touchDevice;
        private TouchPoint _originalTouchPoint;
        /// <summary>
        /// Ensures the scroll viewer's touch capture is released at most once per touch.
        /// </summary>
        private bool _scrollBarReleased = false;

        private FormCanvasCompositionXL.IController _viewModel;

        public CanvasCompositionContainer()
        {
            this.InitializeComponent();

            _logger = new LoggingHelper("CanvasCompositionContainer");            
        }

        BottomTrayContent _bottomTrayContent = null;

        /// <summary>
        /// Caches DataContext with a hard cast on first read, so later DataContext changes are not
        /// seen here; MyController instead re-reads DataContext on each access and yields null for
        /// other types.
        /// </summary>
        public FormCanvasCompositionXL.IController ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    _viewModel = (FormCanvasCompositionXL.IController)DataContext;
                }
                return _viewModel;
            }
        }
        private FormCanvasCompositionXL.IController MyController
        {
            get { return DataContext as FormCanvasCompositionXL.IController; }
        }
        
        /// <summary>
        /// Should be paired with LeavingForm: the -= there works because a new delegate compares
        /// equal to one with the same target and method, and unpaired calls would add handlers
        /// twice so, for example, one message would open two dialogs.
        /// </summary>
        public void EnteringForm()
        {
                MyController.ShowMessageBox += new ShowMessageBoxHandler(Controller_ShowMessageBox);
            MyController.RotateCanvas += new RotateCanvasHandler(DoRotateCanvas);
            MyController.GetCanvasBrushes += new GetCanvasBrushesHandler(DoGetCanvasBrushes);

            // If the tray has not raised Loaded yet, there is nothing to activate.
            if (_bottomTrayContent != null)
            {
                _bottomTrayContent.Activate();
            }
        }

        public void LeavingForm()
        {
                MyController.ShowMessageBox -= new ShowMessageBoxHandler(Controller_ShowMessageBox);
            MyController.RotateCanvas -= new RotateCanvasHandler(DoRotateCanvas);
            MyController.GetCanvasBrushes -= new GetCanvasBrushesHandler(DoGetCanvasBrushes);

            if (_bottomTrayContent != null)
            {
                _bottomTrayContent.Deactivate();
            }
        }

        #region Button Events

        /// <summary>
        /// Captured from the Loaded event so Activate/Deactivate and the touch-move logic can reach
        /// the tray.
        /// </summary>
        private void BottomTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            _bottomTrayContent = (sender as BottomTrayContent);
        }

        private void Image_Tapped(object sender, RoutedEventArgs e)
        {
            // Uses the DataContext of the element actually hit; taps on elements bound to anything
            // other than a SelectionImageViewModel are ignored.
            SelectionImageViewModel imageViewModel = ((FrameworkElement)e.OriginalSource).DataContext as SelectionImageViewModel;
            if (imageViewModel != null)
            {
                MyController.ImageTapped(imageViewModel);
            }
        }

        #endregion

        #region Touch Handling

        /// <summary>
        /// Marking the event handled stops WPF's default boundary feedback, which moves the whole
        /// window when a manipulation overruns its limits.
        /// </summary>
        private void LayoutRoot_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        #region Event Handling

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                // ShowDialog is modal, so the controller's raise of ShowMessageBox does not return
                // until this window closes.
                KioskMessageWindowXL kmw = new KioskMessageWindowXL();
                kmw.DataContext = model;
                kmw.AutoDismissSeconds = 60;
                kmw.ShowDialog();
            }
        }

        #endregion


        #region Actions

        /// <summary>
        /// Does nothing if the edit tray panel has not loaded yet.
        /// </summary>
        private void CloseEditsTrayButton_Click(object sender, RoutedEventArgs e)
        {
            if (_editTrayItemsStackPanel != null)
            {
                _editTrayItemsStackPanel.CollapseAllExpandableItems();
            }
        }

        ExpandableItemStackPanel _editTrayItemsStackPanel = null;

        private void EditTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _editTrayItemsStackPanel = (sender as ExpandableItemStackPanel);
        }

        private void CloseZoomCropTrayButton_Click(object sender, RoutedEventArgs e)
        {
            if (_zoomCropTrayItemsStackPanel != null)
            {
                _zoomCropTrayItemsStackPanel.CollapseAllExpandableItems();
            }
        }

        ExpandableItemStackPanel _zoomCropTrayItemsStackPanel = null;

        private void ZoomCropTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _zoomCropTrayItemsStackPanel = (sender as ExpandableItemStackPanel);
        }

        private void _manipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }

        #endregion


        #region Canvas Inner Working

        private void DoRotateCanvas()
        {
            this.CanvasEditor.Rotate();
        }

        /// <summary>
        /// Runs when the controller raises GetCanvasBrushes, so the controller pulls the current
        /// bitmap and wrap brushes from the editor on demand.
        /// </summary>
        private void DoGetCanvasBrushes()
        {
            MyController.FrameBitmap = this.CanvasEditor.SubjectBitmap;
            MyController.TopWrapBrush = this.CanvasEditor.TopWrapBrush;
            MyController.LeftWrapBrush = this.CanvasEditor.LeftWrapBrush;
        }

        #endregion

        #region Drag Support

        private void CanvasContainer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // only doing this for left-mouse down
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Point mousePoint = e.GetPosition(this);
            HitTestResult hitTestResult = WpfGuiUtils.HitTestVisible(this, mousePoint, true);
            if (TestAndDoDragWindow(mousePoint, hitTestResult))
            {
                _dragging = true;
                // Move and up handlers exist only during a drag, and the up handler detaches them
                // again.
                this.PreviewMouseMove += new MouseEventHandler(CanvasContainer_PreviewMouseMove);
                this.PreviewMouseUp += new MouseButtonEventHandler(CanvasContainer_PreviewMouseUp);
                StartDragWindowTimer();
            }
        }

        private void CanvasContainer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // mouse will always be left mouse so check for left mouse still down
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // A non-null model means TestAndDoDragWindow created the drag window, so it is
                // safe to move.
                if (_dragDropModel != null)
                {
                    Point mousePoint = e.GetPosition(this);
                    // Centres the window horizontally on the pointer, with its top edge at the
                    // pointer: a 200-wide image at X=500 gives Left=400.
                    _dragWindow.Left = mousePoint.X - (_dragWindow.Width * 0.5);
                    _dragWindow.Top = mousePoint.Y;
                }
            }
        }

        private void CanvasContainer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // if there's no drag window or we receive this event and the mouse is still in the down
            // state, we want to bail and keep waiting for a MouseUp
            if (_dragWindow == null || e.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }

            // Stopping the timer before closing keeps a late tick from calling Show on a closed
            // window; the hit test runs after the window is gone.
            this.PreviewMouseMove -= new MouseEventHandler(CanvasContainer_PreviewMouseMove);
            this.PreviewMouseUp -= new MouseButtonEventHandler(CanvasContainer_PreviewMouseUp);
            StopDragWindowTimer();
            _dragWindow.Hide();
            _dragWindow.Close();
            _dragWindow = null;

            Point mousePoint = e.GetPosition(this);
            HitTestResult hitTestResult = WpfGuiUtils.HitTestVisible(this, mousePoint, false);
            VerifyAndAddImage(hitTestResult, mousePoint);
        }

        private void CanvasContainer_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            TouchPoint mousePoint = e.GetTouchPoint(this);
            HitTestResult hitTestResult = WpfGuiUtils.HitTestVisible(this, mousePoint.Position, true);

            // Stored even when no drag starts, and the scroll-release flag is reset for the new
            // touch.
            _originalTouchPoint = mousePoint;
            _touchDevice = e.TouchDevice;
            _scrollBarReleased = false;

            if (TestAndDoDragWindow(mousePoint.Position, hitTestResult))
            {
                _dragging = true;
                this.PreviewTouchMove += new EventHandler<TouchEventArgs>(CanvasContainer_PreviewTouchMove);
                this.PreviewTouchUp += new EventHandler<TouchEventArgs>(CanvasContainer_PreviewTouchUp);
                StartDragWindowTimer();
            }
        }

        private void CanvasContainer_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            if (_dragDropModel != null)
            {
                TouchPoint mousePoint = e.GetTouchPoint(this);
                _dragWindow.Left = mousePoint.Position.X - (_dragWindow.Width * 0.5);
                _dragWindow.Top = mousePoint.Position.Y;

                if (!_scrollBarReleased)
                {
                    if (_bottomTrayContent != null)
                    {
                        // Releases only after the finger moves upward by more than a quarter of
                        // the tray height: with a 400-high tray and a start at Y=900, release
                        // happens once Y drops below 800.
                        if (mousePoint.Position.Y < _originalTouchPoint.Position.Y - (_bottomTrayContent.Height / 4.0))
                        {
                            ScrollViewer scrSet = _bottomTrayContent.GetSelectedSetScrollViewer();

                            // Dropping capture and toggling IsManipulationEnabled ends the scroll
                            // viewer's current manipulation, so the list stops scrolling while the
                            // thumbnail is dragged toward the canvas.
                            scrSet.ReleaseTouchCapture(_touchDevice);
                            scrSet.IsManipulationEnabled = false;
                            scrSet.IsManipulationEnabled = true;

                            _scrollBarReleased = true;
                            // if so, release the selected scrollviewer so it stops scrolling
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the mouse path, no button state is checked; any touch up with a drag window ends
        /// the drag.
        /// </summary>
        private void CanvasContainer_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            // if there's no drag window then bail
            if (_dragWindow == null)
            {
                return;
            }

            this.PreviewTouchMove -= new EventHandler<TouchEventArgs>(CanvasContainer_PreviewTouchMove);
            this.PreviewTouchUp -= new EventHandler<TouchEventArgs>(CanvasContainer_PreviewTouchUp);
            StopDragWindowTimer();
            _dragWindow.Hide();
            _dragWindow.Close();
            _dragWindow = null;

            TouchPoint mousePoint = e.GetTouchPoint(this);
            HitTestResult hitTestResult = WpfGuiUtils.HitTestVisible(this, mousePoint.Position, false);
            VerifyAndAddImage(hitTestResult, mousePoint.Position);
        }

        private void StartDragWindowTimer()
        {
            // Only one delay runs at a time; a call while one is pending is ignored.
            if (_showDragWindowTimer == null)
            {
                _showDragWindowTimer = new DispatcherTimer();
                // A release within this delay ends the drag before the window is ever shown,
                // though the drop is still checked.
                _showDragWindowTimer.Interval = TimeSpan.FromMilliseconds(667);
                _showDragWindowTimer.Tick += new EventHandler(_showDragWindowTimer_Tick);
                _showDragWindowTimer.Start();
            }
        }

        private void _showDragWindowTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer is torn down first, and the window is shown only if the drag is
            // still active and the window is hidden.
            StopDragWindowTimer();
            if ((_dragWindow != null) && (!_dragWindow.IsVisible) && (_dragging))
            {
                _dragWindow.Show();
            }
        }

        private void StopDragWindowTimer()
        {
            if (_showDragWindowTimer != null)
            {
                _showDragWindowTimer.Stop();
                _showDragWindowTimer.Tick -= _showDragWindowTimer_Tick;
                _showDragWindowTimer = null;
            }
        }

        /// <summary>
        /// Walks up from the hit element's parent to a SelectedSetThumbnail whose view model has a
        /// "selectedset" rendering with image data; if any step fails it returns false and leaves
        /// state untouched. On success it sets _dragDropModel and _dragWindow, but does not show
        /// the window.
        /// </summary>
        private bool TestAndDoDragWindow(System.Windows.Point position, HitTestResult result)
        {
            bool doDrag = false;

            if (!_dragging && result != null && result.VisualHit != null)
            {
                FrameworkElement element = result.VisualHit as FrameworkElement;

                if (element != null && element.Parent != null)
                {
                    SelectedSetThumbnail selectedSetThumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(element.Parent);

                    if (selectedSetThumbnail != null)
                    {
                        // always grag a copy
                        SelectionImageViewModel imageViewModel = selectedSetThumbnail.DataContext as SelectionImageViewModel;
                        if (imageViewModel != null)
                        {
                            if (imageViewModel.Renderings.ContainsKey("selectedset"))

                            {
                                ImageSource imageSource = imageViewModel.Renderings["selectedset"].ImageData;
                                if (imageSource != null)
                                {
                                    _dragDropModel = imageViewModel;
                                    _dragWindow = new Window();
                                    _dragWindow.WindowStyle = WindowStyle.None;
                                    _dragWindow.BorderThickness = new Thickness(0);
                                    _dragWindow.AllowsTransparency = true;
                                    _dragWindow.ResizeMode = ResizeMode.NoResize;
                                    // The window takes the rendering's own width and height, so
                                    // the floating copy matches the thumbnail's image size.
                                    _dragWindow.Width = imageSource.Width;
                                    _dragWindow.Height = imageSource.Height;

                                    _dragWindow.Left = position.X - (_dragWindow.Width * 0.5);
                                    _dragWindow.Top = position.Y;

                                    ImageBrush brush = new ImageBrush(imageSource);
                                    // Half opacity lets the canvas show through; freezing makes
                                    // the brush immutable before it is assigned.
                                    brush.Opacity = 0.50;
                                    if (brush.CanFreeze)
                                    {
                                        brush.Freeze();
                                    }

                                    _dragWindow.Background = brush;
                                    doDrag = true;
                                }
                            }
                        }
                    }
                }
            }
            return doDrag;
        }

        /// <summary>
        /// A drop counts only when the hit element has a CanvasWrapCropEditor ancestor; it then
        /// goes through the same ImageTapped call as a plain tap.
        /// </summary>
        private void VerifyAndAddImage(HitTestResult result, Point position)
        {
            // if we have a result and it's valid then see if it's our canvas
            if (result != null && result.VisualHit != null)
            {
                FrameworkElement element = result.VisualHit as FrameworkElement;
                if (element != null && element.Parent != null)
                {
                    if (WpfGuiUtils.FindParentOfType<CanvasWrapCropEditor>(element) != null)
                    {
                        MyController.ImageTapped(_dragDropModel);
                    }
                }
            }

            // regardless... reset state
            _dragDropModel = null;
            // Reset even for drops outside the canvas, so the next press can start a new drag.
            _dragging = false;
        }

        #endregion
    }

}
