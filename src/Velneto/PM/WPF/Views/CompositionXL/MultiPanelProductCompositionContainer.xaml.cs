/*
 * Code-behind for a WPF control that hosts multi-panel product composition. It turns controller
 * events into UI actions: message and help dialogs, layout tray activation, fade-out/fade-in of
 * the crop and preview elements, and a timed attention effect on the filters item. It also lets
 * the user drag a selected-set thumbnail onto the crop editor with mouse or touch, using a
 * translucent borderless window that follows the pointer. Pointer down builds that window, a 667
 * ms timer shows it, pointer moves reposition it, and pointer up closes it and hit-tests the drop
 * point. Filter clicks are throttled by a 50 ms window that applies the latest choice.
 * EnteringForm and LeavingForm must be called in pairs to add and remove the controller
 * subscriptions.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class MultiPanelProductCompositionContainer : UserControl
    {
        /// <summary>
        /// References to the bottom trays, captured by their Loaded handlers; they stay null until
        /// the trays load, so every use is null-checked.
        /// </summary>
        private BottomTrayContent _bottomTrayContent;
        private BottomMultiPanelLayoutTrayContent _bottomLayoutTrayContent;

        /// <summary>
        /// Model being dragged; set by TestAndDoDragWindow and cleared by VerifyAndAddImage at the
        /// end of every drop attempt.
        /// </summary>
        private SelectionImageViewModel _dragDropModel;
        private Window _dragWindow;
        /// <summary>
        /// One-shot timer that delays showing _dragWindow, so a quick press and release never makes
        /// the window appear.
        /// </summary>
        private DispatcherTimer _showDragWindowTimer;
        /// <summary>
        /// True from a successful drag start until VerifyAndAddImage; while set,
        /// TestAndDoDragWindow refuses to start another drag.
        /// </summary>
        private bool _dragging;
        /// <summary>
        /// Touch state recorded on touch down and used by the touch-move handler to release the
        /// selected-set scroll viewer at most once per touch.
        /// </summary>
        private TouchDevice _touchDevice;
        private TouchPoint _originalTouchPoint;
        private bool _scrollBarReleased;
        private ExpandableItemStackPanel _editTrayItemsStackPanel;
        private ExpandableItemStackPanel _zoomCropTrayItemsStackPanel;
        private DispatcherTimer _filterButtonAnimationTimer;
        /// <summary>
        /// Filter throttling state: _refreshingFilter marks an open 50 ms window, _endingFilter
        /// holds the latest filter clicked, and _anotherFilterSelected says it still has to be
        /// applied when the window closes.
        /// </summary>
        private bool _refreshingFilter;
        private DispatcherTimer _filterRefreshTimer;
        private MultiPanelFilters _endingFilter;
        private bool _anotherFilterSelected;

        /// <summary>
        /// Size thresholds the crop image must exceed before the resolution warning button is
        /// repositioned; the width also enters the margin formula.
        /// </summary>
        private const double LOWRES_PRINT_BUTTON_HEIGHT = 50.0F;
        private const double LOWRES_PRINT_BUTTON_WIDTH = 50.0F;

        /// <summary>
        /// Durations for each half of the fade done in MyController_CropImageFadeOutIn.
        /// </summary>
        private const double CROP_IMAGE_FADE_IN = 90;
        private const double CROP_IMAGE_FADE_OUT = 90;

        /// <summary>
        /// Configuration section and key for the length of the filter attention effect;
        /// StartFilterAnimation falls back to 5 seconds.
        /// </summary>
        private const string AUTO_COLLAGE_SETTINGS = "AutoCollagePrivate";
        private const string EXPRESS_BUTTON_ANIMATION_LENGTH = "ExpressModeButtonAnimationInSeconds";

        /// <summary>
        /// Key into SelectionImageViewModel.Renderings whose ImageData supplies the picture for the
        /// drag window.
        /// </summary>
        private const string SELECTED_SET_RENDERING_KEY = "selectedset";

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiPanelProductCompositionContainer()
        {
            InitializeComponent();
            Loaded += PanelCompositionContainer_Loaded;
        }

        /// <summary>
        /// MyController
        /// </summary>
        private FormMultiPanelProductCompositionXL.IController MyController
        {
            get
            {
                // Null when DataContext is not the controller; every handler that uses it assumes
                // the controller has been assigned as DataContext.
                return DataContext as FormMultiPanelProductCompositionXL.IController;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Loaded
        /// </summary>
        private void PanelCompositionContainer_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself, so the cap is set only once, from the size _productCrop has at
            // first load; later size changes of _productCrop are not reapplied.
            Loaded -= PanelCompositionContainer_Loaded;
            _multiPanelCropEditor.MaxHeight = _productCrop.ActualHeight;
            _multiPanelCropEditor.MaxWidth = _productCrop.ActualWidth;
        }

        #endregion

        #region Call Backs

        /// <summary>
        /// Subscribes to the controller and crop editor. Because delegates are multicast, calling
        /// this twice without LeavingForm in between would make each handler run twice.
        /// </summary>
        public void EnteringForm()
        {
            MyController.ShowMessageBox += Controller_ShowMessageBox;
            MyController.CropImageFadeOutIn += MyController_CropImageFadeOutIn;
            MyController.ChangeLayoutStarted += Controller_ChangeLayoutStarted;
            MyController.ChangeLayoutEnded += Controller_ChangeLayoutEnded;
            _multiPanelCropEditor.CropImageSizeChanged += CropImage_SizeChanged;
            MyController.StartFilterAnimation += StartFilterAnimation;
            MyController.StopFilterAnimation += StopFilterAnimation;
            MyController.ShowHelpWindow += MyController_ShowHelpWindow;

            // The bottom tray may not have loaded yet, in which case it is not activated here.
            if (_bottomTrayContent != null)
            {
                _bottomTrayContent.Activate();
            }
        }

        /// <summary>
        /// Fades each crop and preview element to 0 and, in the completion callback, back to 1.
        /// Only the first visible overlay in the fixed order acrylic, designer block, block 2,
        /// block 3, designer frame, glass frame, floating frame is faded. CheckOverlayOrientation
        /// runs while that overlay is fully transparent, so a change in orientation is not seen.
        /// When no overlay is visible, CheckOverlayOrientation is not called by this method.
        /// </summary>
        private void MyController_CropImageFadeOutIn()
        {
            WpfGuiUtils.FadeUIElementWithCompletionHandler(_multiPanelCropEditor, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_multiPanelCropEditor, 1, CROP_IMAGE_FADE_IN, null);
            });

            WpfGuiUtils.FadeUIElementWithCompletionHandler(_multiPanelForPreview, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_multiPanelForPreview, 1, CROP_IMAGE_FADE_IN, null);
            });

            WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterCropEditor, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterCropEditor, 1, CROP_IMAGE_FADE_IN, null);
            });

            WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterForPreview, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterForPreview, 1, CROP_IMAGE_FADE_IN, null);
            });

            WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterFullImagePreview, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterFullImagePreview, 1, CROP_IMAGE_FADE_IN, null);
            });

            WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterFullImageEditor, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_posterFullImageEditor, 1, CROP_IMAGE_FADE_IN, null);
            });

            if (_acrylicBlockOverlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_acrylicBlockOverlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_acrylicBlockOverlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_designerBlockOverlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlockOverlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlockOverlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_designerBlock2Overlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlock2Overlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlock2Overlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_designerBlock3Overlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlock3Overlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerBlock3Overlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_designerFrameOverlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerFrameOverlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_designerFrameOverlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_glassFrameOverlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_glassFrameOverlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_glassFrameOverlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
            else if (_floatingFrameOverlay.Visibility == Visibility.Visible)
            {
                WpfGuiUtils.FadeUIElementWithCompletionHandler(_floatingFrameOverlay, 0, CROP_IMAGE_FADE_OUT, (ss, ee) =>
                {
                    MyController.CheckOverlayOrientation();
                    WpfGuiUtils.FadeUIElementWithCompletionHandler(_floatingFrameOverlay, 1, CROP_IMAGE_FADE_IN, null);
                });
            }
        }

        /// <summary>
        /// Keeps the resolution warning button beside the crop image. The right margin is half the
        /// free width of _productCrop, minus the button width, minus 25. For example, a product
        /// area 1000 wide and a crop 600 wide give (1000 − 600) / 2 − 50 − 25 = 125. A crop 950
        /// wide gives −50. Posters, and crops not larger than 50 in each dimension, keep the old
        /// margin. CheckOverlayOrientation runs in every case.
        /// </summary>
        private void CropImage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            bool posterForLayout = false;
            if (MyController.ProductType == CompositionProductType.Poster)
            {
                posterForLayout = true;
            }

            if (e.NewSize.Width > LOWRES_PRINT_BUTTON_WIDTH)
            {
                if (e.NewSize.Height > LOWRES_PRINT_BUTTON_HEIGHT && !posterForLayout)
                {
                    double marginValue = (_productCrop.ActualWidth - e.NewSize.Width) / 2 - LOWRES_PRINT_BUTTON_WIDTH - 25;
                    ResWarningInfoButton.Margin = new Thickness(ResWarningInfoButton.Margin.Left, ResWarningInfoButton.Margin.Top, marginValue, ResWarningInfoButton.Margin.Bottom);
                }
            }

            MyController.CheckOverlayOrientation();
        }

        /// <summary>
        /// Mirrors EnteringForm, removing the same handlers and deactivating the bottom tray.
        /// </summary>
        public void LeavingForm()
        {
            MyController.ShowMessageBox -= Controller_ShowMessageBox;
            MyController.CropImageFadeOutIn -= MyController_CropImageFadeOutIn;
            MyController.ChangeLayoutStarted -= Controller_ChangeLayoutStarted;
            MyController.ChangeLayoutEnded -= Controller_ChangeLayoutEnded;
            _multiPanelCropEditor.CropImageSizeChanged -= CropImage_SizeChanged;
            MyController.StartFilterAnimation -= StartFilterAnimation;
            MyController.StopFilterAnimation -= StopFilterAnimation;
            MyController.ShowHelpWindow -= MyController_ShowHelpWindow;

            if (_bottomTrayContent != null)
            {
                _bottomTrayContent.Deactivate();
            }
        }

        private void BottomTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast leaves the field null if the sender is some other type.
            _bottomTrayContent = sender as BottomTrayContent;
        }

        private void BottomLayoutTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            _bottomLayoutTrayContent = sender as BottomMultiPanelLayoutTrayContent;
        }

        private void Image_Tapped(object sender, RoutedEventArgs e)
        {
            // Taps on elements whose DataContext is not a SelectionImageViewModel are ignored.
            SelectionImageViewModel model = (e.OriginalSource as FrameworkElement).DataContext as SelectionImageViewModel;
            if (model != null)
            {
                MyController.ImageTapped(model);
            }
        }

        private void LayoutRoot_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // Handling boundary feedback stops WPF's default behavior of shifting the window when
            // a manipulation runs past its limits.
            e.Handled = true;
        }
        #endregion

        #region Event Handlers

        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                // Modal kiosk dialog with AutoDismissSeconds set to 60; ShowDialog blocks this
                // handler until the dialog closes.
                KioskMessageWindowXL dlg = new KioskMessageWindowXL() { DataContext = model, AutoDismissSeconds = 60 };
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Modal, like the message box, so input to this control waits until the help window
        /// closes.
        /// </summary>
        private void MyController_ShowHelpWindow(PM.GUIComponents.HelpWindowType type)
        {
            HelpWindow helpWindow = new HelpWindow(type);
            helpWindow.ShowDialog();
        }

        /// <summary>
        /// The layout tray is active only between the controller's ChangeLayoutStarted and
        /// ChangeLayoutEnded events.
        /// </summary>
        private void Controller_ChangeLayoutStarted()
        {
            if (_bottomLayoutTrayContent != null)
            {
                _bottomLayoutTrayContent.Activate();
            }
        }

        private void Controller_ChangeLayoutEnded()
        {
            if (_bottomLayoutTrayContent != null)
            {
                _bottomLayoutTrayContent.Deactivate();
            }
        }

        /// <summary>
        /// Collapses every expanded item in the edits tray, if that tray's panel has loaded.
        /// </summary>
        private void CloseEditsTrayButton_Click(object sender, RoutedEventArgs e)
        {
            if (_editTrayItemsStackPanel != null)
            {
                _editTrayItemsStackPanel.CollapseAllExpandableItems();
            }
        }

        private void EditTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _editTrayItemsStackPanel = sender as ExpandableItemStackPanel;
        }

        /// <summary>
        /// Same as the edits tray close button, for the zoom/crop tray.
        /// </summary>
        private void CloseZoomCropTrayButton_Click(object sender, RoutedEventArgs e)
        {
            if (_zoomCropTrayItemsStackPanel != null)
            {
                _zoomCropTrayItemsStackPanel.CollapseAllExpandableItems();
            }
        }

        private void ZoomCropTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _zoomCropTrayItemsStackPanel = sender as ExpandableItemStackPanel;
        }

        /// <summary>
        /// Starts a mouse drag only for the left button. The move and up handlers are attached only
        /// when a drag starts, and the up handler detaches them again.
        /// </summary>
        private void PanelContainer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Point position = e.GetPosition(this);
            HitTestResult result = WpfGuiUtils.HitTestVisible(this, position, true);

            if (TestAndDoDragWindow(position, result))
            {
                _dragging = true;
                PreviewMouseMove += PanelCompositionContainer_PreviewMouseMove;
                PreviewMouseUp += PanelCompositionContainer_PreviewMouseUp;
                StartDragWindowTimer();
            }
        }

        /// <summary>
        /// Keeps the drag window centered horizontally on the pointer, with its top edge at the
        /// pointer. Uses the position relative to this control.
        /// </summary>
        private void PanelCompositionContainer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _dragDropModel != null)
            {
                Point position = e.GetPosition(this);
                _dragWindow.Left = position.X - _dragWindow.Width * 0.5;
                _dragWindow.Top = position.Y;
            }
        }

        private void PanelCompositionContainer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ignores releases when no drag window exists or the left button is still down.
            if (_dragWindow == null || e.LeftButton == MouseButtonState.Pressed)
            {
                return;
            }

            PreviewMouseMove -= PanelCompositionContainer_PreviewMouseMove;
            PreviewMouseUp -= PanelCompositionContainer_PreviewMouseUp;

            // Stops the timer before closing the window, so ShowDragWindowTimer_Tick cannot later
            // act on a window that has been closed.
            StopDragWindowTimer();
            _dragWindow.Hide();
            _dragWindow.Close();
            _dragWindow = null;

            POINT winFormPoint;
            // The drop point is read with the Win32 cursor position rather than from the event
            // args; the hit test then runs with false as its last argument, unlike the true used
            // on press.
            GetCursorPos(out winFormPoint);
            Point position = new Point(winFormPoint.X, winFormPoint.Y);

            HitTestResult result = WpfGuiUtils.HitTestVisible(this, position, false);

            VerifyAndAddImage(result);
        }

        /// <summary>
        /// Records where and with which device the touch began, and re-arms the scroll viewer
        /// release, for every touch, including touches that do not start a drag.
        /// </summary>
        private void PanelContainer_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            TouchPoint tp = e.GetTouchPoint(this);
            HitTestResult result = WpfGuiUtils.HitTestVisible(this, tp.Position, true);

            _originalTouchPoint = tp;
            _touchDevice = e.TouchDevice;
            _scrollBarReleased = false;

            if (TestAndDoDragWindow(tp.Position, result))
            {
                _dragging = true;
                PreviewTouchMove += PanelCompositionContainer_PreviewTouchMove;
                PreviewTouchUp += PanelCompositionContainer_PreviewTouchUp;
                StartDragWindowTimer();
            }
        }

        /// <summary>
        /// Moves the drag window with the finger. Once the finger has moved up by more than a
        /// quarter of the bottom tray's height, the selected-set scroll viewer gives up the touch,
        /// so the gesture stops scrolling the tray. For example, with a tray 200 high and a touch
        /// that began at Y 900, the release happens below Y 850.
        /// </summary>
        private void PanelCompositionContainer_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            if (_dragDropModel != null)
            {
                TouchPoint tp = e.GetTouchPoint(this);
                _dragWindow.Left = tp.Position.X - _dragWindow.Width * 0.5;
                _dragWindow.Top = tp.Position.Y;

                if (!_scrollBarReleased && _bottomTrayContent != null)
                {
                    if (tp.Position.Y < _originalTouchPoint.Position.Y - _bottomTrayContent.Height / 4)
                    {
                        ScrollViewer scrollView = _bottomTrayContent.GetSelectedSetScrollViewer();
                        // Turning manipulation off and on again ends the viewer's current
                        // manipulation while leaving it usable for later touches.
                        scrollView.ReleaseTouchCapture(_touchDevice);
                        scrollView.IsManipulationEnabled = false;
                        scrollView.IsManipulationEnabled = true;
                        _scrollBarReleased = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same teardown as the mouse release, but with no button check, and the drop point is
        /// taken from the touch itself.
        /// </summary>
        private void PanelCompositionContainer_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            if (_dragWindow == null)
            {
                return;
            }

            PreviewTouchMove -= PanelCompositionContainer_PreviewTouchMove;
            PreviewTouchUp -= PanelCompositionContainer_PreviewTouchUp;

            StopDragWindowTimer();
            _dragWindow.Hide();
            _dragWindow.Close();
            _dragWindow = null;

            TouchPoint tp = e.GetTouchPoint(this);
            HitTestResult result = WpfGuiUtils.HitTestVisible(this, tp.Position, false);

            VerifyAndAddImage(result);
        }

        private void LayoutGroup_Click(object sender, RoutedEventArgs e)
        {
            // Clicks whose source has no MultiPanelLayoutGroupViewModel DataContext are ignored.
            MultiPanelLayoutGroupViewModel model = (e.OriginalSource as FrameworkElement).DataContext as MultiPanelLayoutGroupViewModel;
            if (model != null)
            {
                MyController.LayoutGroupSelected(model);
            }
        }

        /// <summary>
        /// Any filter click first ends the attention effect. When no refresh window is open, the
        /// click is applied at once and opens a 50 ms window. Clicks on a different filter inside
        /// that window only record it, and the last one recorded is applied when the window closes.
        /// For example, A, B, C in quick succession apply A now and C at the tick; B is never
        /// applied. A repeat of the filter already recorded is ignored.
        /// </summary>
        private void Filter_Click(object sender, RoutedEventArgs e)
        {
            StopFilterAnimation();

            MultiPanelFilterViewModel model = (e.OriginalSource as FrameworkElement).DataContext as MultiPanelFilterViewModel;
            if (model != null && _refreshingFilter == false)
            {
                _refreshingFilter = true;
                _endingFilter = model.FilterType;
                MyController.FilterSelected(model.FilterType);
                StartFilterRefreshTimer();
            }
            else if(model != null && _refreshingFilter == true && _endingFilter != model.FilterType)
            {
                _endingFilter = model.FilterType;
                _anotherFilterSelected = true;
            }
        }

        /// <summary>
        /// Public so the controller event and other callers can start the effect. It sets
        /// DrawAttentionEnabled and schedules its end after the configured number of seconds.
        /// </summary>
        public void StartFilterAnimation()
        {
            FiltersExpandableItem.DrawAttentionEnabled = true;
            var animationTimeInSec = Cfg.GetInt(AUTO_COLLAGE_SETTINGS, EXPRESS_BUTTON_ANIMATION_LENGTH, 5);
            _filterButtonAnimationTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(animationTimeInSec) };
            _filterButtonAnimationTimer.Tick += FilterButtonAnimationTimer_Tick;

            _filterButtonAnimationTimer.Start();
        }

        private void FilterButtonAnimationTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the first tick ends the effect and discards the timer.
            StopFilterAnimation();
        }

        private void StopFilterAnimation()
        {
            // The null check makes repeated calls harmless; DrawAttentionEnabled is cleared only
            // when a timer exists.
            if (_filterButtonAnimationTimer != null)
            {
                FiltersExpandableItem.DrawAttentionEnabled = false;
                _filterButtonAnimationTimer.Stop();
                _filterButtonAnimationTimer.Tick -= FilterButtonAnimationTimer_Tick;
                _filterButtonAnimationTimer = null;
            }
        }

        private void StartFilterRefreshTimer()
        {
            // Only one refresh window runs at a time; further calls while it is open do nothing.
            if(_filterRefreshTimer == null)
            {
                _filterRefreshTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(50) };
                _filterRefreshTimer.Tick += FilterRefreshTimer_Tick;

                _filterRefreshTimer.Start();
            }
        }

        private void FilterRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first, so the timer fires once per window.
            StopFilterRefreshTimer();

            if (_anotherFilterSelected)
            {
                // The pending filter is applied directly, without opening a new window, and then
                // _refreshingFilter is cleared so the next click applies immediately.
                MyController.FilterSelected(_endingFilter);

                _anotherFilterSelected = false;
            }
            _refreshingFilter = false;
        }

        private void StopFilterRefreshTimer()
        {
            if (_filterRefreshTimer != null)
            {
                _filterRefreshTimer.Stop();
                _filterRefreshTimer.Tick -= FilterRefreshTimer_Tick;
                _filterRefreshTimer = null;
            }
        }

        #endregion

        #region Methods

        private void StartDragWindowTimer()
        {
            if (_showDragWindowTimer == null)
            {
                // The drag window appears only after the pointer has stayed down for 667 ms.
                _showDragWindowTimer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(667) };
                _showDragWindowTimer.Tick += ShowDragWindowTimer_Tick;
                _showDragWindowTimer.Start();
            }
        }

        private void ShowDragWindowTimer_Tick(object sender, EventArgs e)
        {
            StopDragWindowTimer();

            // Shows the window only if the drag is still in progress and the window has not been
            // closed or already shown.
            if (_dragWindow != null && _dragWindow.IsVisible == false && _dragging)
            {
                _dragWindow.Show();
            }
        }

        private void StopDragWindowTimer()
        {
            if (_showDragWindowTimer != null)
            {
                _showDragWindowTimer.Stop();
                _showDragWindowTimer.Tick -= ShowDragWindowTimer_Tick;
                _showDragWindowTimer = null;
            }
        }

        /// <summary>
        /// Starts a drag when the hit visual has a logical parent with a SelectedSetThumbnail
        /// ancestor, whose model has a selected-set rendering with image data. Returns false while
        /// another drag is active or when any of these checks fails. The window is built here but
        /// not shown. It is sized to the image and centered horizontally on the pointer.
        /// </summary>
        private bool TestAndDoDragWindow(Point position, HitTestResult result)
        {
            bool draggingActive = false;

            if (_dragging == false && result != null && result.VisualHit != null)
            {
                SelectedSetThumbnail thumbnail;
                FrameworkElement image = result.VisualHit as FrameworkElement;

                if (image != null && image.Parent != null)
                {
                    thumbnail = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(image.Parent);

                    if (thumbnail != null)
                    {
                        SelectionImageViewModel model = thumbnail.DataContext as SelectionImageViewModel;

                        if (model != null && model.Renderings.ContainsKey(SELECTED_SET_RENDERING_KEY))
                        {
                            ImageSource source = model.Renderings[SELECTED_SET_RENDERING_KEY].ImageData;

                            if (source != null)
                            {
                                _dragDropModel = model;
                                _dragWindow = new Window() { WindowStyle = WindowStyle.None, BorderThickness = new Thickness(), AllowsTransparency = true, ResizeMode = ResizeMode.NoResize, Width = source.Width, Height = source.Height, Left = position.X - source.Width * 0.5, Top = position.Y };
                                // Half-opacity brush so the content under the dragged image stays
                                // visible; freezing makes it immutable, which lets WPF skip change
                                // tracking for it.
                                ImageBrush imageBrush = new ImageBrush(source) { Opacity = 0.5 };

                                if (imageBrush.CanFreeze)
                                {
                                    imageBrush.Freeze();
                                }

                                _dragWindow.Background = imageBrush;
                                draggingActive = true;
                            }
                        }
                    }
                }
            }

            return draggingActive;
        }

        private void VerifyAndAddImage(HitTestResult result)
        {
            if (result != null && result.VisualHit != null)
            {
                FrameworkElement image = result.VisualHit as FrameworkElement;

                // A drop counts only when the hit element's logical parent has a
                // MultiPanelCropEditor2 ancestor. The dragged model then goes through the same
                // ImageTapped call used for taps.
                if (image != null && image.Parent != null && WpfGuiUtils.FindParentOfType<MultiPanelCropEditor2>(image.Parent) != null)
                {
                    MyController.ImageTapped(_dragDropModel);
                }
            }

            // Drag state is reset whether or not the drop was accepted, so the next press can
            // start a new drag.
            _dragDropModel = null;
            _dragging = false;
        }

        /// <summary>
        /// Sequential layout of two 32-bit ints, matching the Win32 POINT structure that
        /// GetCursorPos fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Win32 call that writes the cursor position, in screen coordinates, into lpPoint.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        private static extern bool GetCursorPos(out POINT lpPoint);

        #endregion
    }
}
