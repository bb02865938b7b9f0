/*
 * Code-behind for the calendar composition screen. It forwards taps on pages, pictures,
 * backgrounds, grid styles and navigation chevrons to a controller taken from DataContext. It
 * drives dispatcher timers that switch attention highlights on and off, and it slides the editor
 * panel by animating a margin dependency property. It also implements drag and drop of pictures by
 * mouse or touch: a press over a picture creates a borderless, half-transparent window that
 * follows the pointer, and the release point is hit-tested to add, replace, swap or move a
 * picture. EnteringForm and LeavingForm must be called in pairs, because the first subscribes six
 * controller events and starts timers and the second removes the same handlers and stops the
 * timers. EnteringForm2 does one-time wiring of the layout editor. The drag fields _dragging,
 * _dragDropModel, _dragWindow and _pageToUpdate are shared state between the press, move, release
 * and popup handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for CalendarCompositionContainer.xaml
    /// </summary>
    public partial class CalendarCompositionContainer
    {
        /// <summary>
        /// One animation object is reused for every editor panel toggle;
        /// MyController_AnimateEditorPanel overwrites its From, To and Duration before each start.
        /// </summary>
        readonly ThicknessAnimation _editorGridMarginAnimation = new ThicknessAnimation();
        /// <summary>
        /// Target margin when the page mode is not EditsVisible: a top of -540 shifts the editor
        /// panel 540 units upward.
        /// </summary>
        Thickness newEditorGridMargin = new Thickness(0, -540, 0, 0);
        /// <summary>
        /// Target margin when the page mode is EditsVisible, which returns the panel to its resting
        /// position.
        /// </summary>
        Thickness oldEditorGridMargin = new Thickness(0, 0, 0, 0);

        /// <summary>
        /// The three tray references stay null until their XAML Loaded handlers run, so every use
        /// below checks for null first.
        /// </summary>
        private BottomTrayContent _bottomTrayContent;
        private BottomBackgroundTrayContent _bottomBackgroundTrayContent;
        private BottomLayoutTrayContent _bottomLayoutTrayContent;
        /// <summary>
        /// Set by EditTrayItemStackPanel_Loaded and used only to collapse all items when the edits
        /// tray close button is pressed.
        /// </summary>
        private ExpandableItemStackPanel _editTrayItemsStackPanel;
        /// <summary>
        /// Becomes true on the first EnteringForm2 call, so the layout editor wiring and tips
        /// selection happen once per instance.
        /// </summary>
        private bool _initialized;

        public CalendarCompositionContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes to the controller's tray, message box and editor panel events, then starts
        /// the 15-second idle tip countdown and the callout highlight. Each call adds the handlers
        /// again, so it has to be balanced by LeavingForm before it is called a second time.
        /// </summary>
        public void EnteringForm()
        {
            MyController.ChangeBackgroundStarted += MyController_ChangeBackgroundStarted;
            MyController.ChangeBackgroundEnded += MyController_ChangeBackgroundEnded;
            MyController.ChangeLayoutStarted += MyController_ChangeLayoutStarted;
            MyController.ChangeLayoutEnded += MyController_ChangeLayoutEnded;
            MyController.ShowMessageBox += MyController_ShowMessageBox;
            MyController.AnimateEditorPanel += MyController_AnimateEditorPanel;

            StartTipTimer();
            StartCalloutAnimation();

            // On the first entry the tray may not be loaded yet; in that case
            // BottomTrayContent_Loaded activates it when it loads.
            if (_bottomTrayContent != null)
                _bottomTrayContent.Activate();
        }

        /// <summary>
        /// Holds the modal dialog opened by MyController_ShowMessageBox so LeavingForm can close it
        /// if it is still open.
        /// </summary>
        private KioskMessageWindowXL _msgWindow;

        /// <summary>
        /// One-time setup: hands the same _wpfVisualLayout to both the controller and its layout
        /// controller, then picks the tips set. A desktop display gets CalendarDesktop; otherwise a
        /// duplex product gets CalendarDouble and any other product gets CalendarSingle. Later
        /// calls do nothing.
        /// </summary>
        public void EnteringForm2()
        {
            if (!_initialized)
            {
                MyController.MyLayoutController.WPFVisualLayoutEditor = _wpfVisualLayout;
                MyController.WPFVisualLayoutEditor = _wpfVisualLayout; 
                _initialized = true;

                if (MyController.IsDesktopDisplay)
                {
                    CalendarTips.TipsName = "CalendarDesktop";
                }
                else
                {
                    if (MyController.IsDuplexProduct)
                    {
                        CalendarTips.TipsName = "CalendarDouble";
                    }
                    else
                    {
                        CalendarTips.TipsName = "CalendarSingle";
                    }
                }
            }
        }

        /// <summary>
        /// Removes the six handlers added in EnteringForm, deactivates the bottom tray, closes any
        /// message dialog still open and stops the timers.
        /// </summary>
        public void LeavingForm()
        {
            MyController.ShowMessageBox -= MyController_ShowMessageBox;
            MyController.ChangeBackgroundStarted -= MyController_ChangeBackgroundStarted;
            MyController.ChangeBackgroundEnded -= MyController_ChangeBackgroundEnded;
            MyController.ChangeLayoutStarted -= MyController_ChangeLayoutStarted;
            MyController.ChangeLayoutEnded -= MyController_ChangeLayoutEnded;
            MyController.AnimateEditorPanel -= MyController_AnimateEditorPanel;

            if (_bottomTrayContent != null)
                _bottomTrayContent.Deactivate();

            if (_msgWindow != null)
            {
                // The dialog is marked with ButtonPressed -1 before it is closed programmatically,
                // so this dismissal is not reported as a button index.
                _msgWindow.ButtonPressed = -1;

                _msgWindow.Close();
                _msgWindow = null;
            }

            // Each Stop method returns without effect when its timer field is already null.
            StopCalloutAnimation();
            StopForceTouchUpTimer();
            StopTipAnimation();
            StopTipTimer();
        }

        #region Expandable tray Handling

        /// <summary>
        /// A background change ends the callout highlight before its timer expires and shows the
        /// background tray, if that tray has loaded.
        /// </summary>
        private void MyController_ChangeBackgroundStarted()
        {
            StopCalloutAnimation();

            if (_bottomBackgroundTrayContent != null)
                _bottomBackgroundTrayContent.Activate();
        }

        private void MyController_ChangeBackgroundEnded()
        {
            if (_bottomBackgroundTrayContent != null)
                _bottomBackgroundTrayContent.Deactivate();
        }

        /// <summary>
        /// Same pattern as the background change: the callout highlight stops and the layout tray
        /// is activated, if it has loaded.
        /// </summary>
        private void MyController_ChangeLayoutStarted()
        {
            StopCalloutAnimation();

            if (_bottomLayoutTrayContent != null)
                _bottomLayoutTrayContent.Activate();
        }

        private void MyController_ChangeLayoutEnded()
        {
            if (_bottomLayoutTrayContent != null)
                _bottomLayoutTrayContent.Deactivate();
        }

        #endregion

        #region Background Handling

        /// <summary>
        /// Every tap restarts the idle tip countdown first. Taps on elements whose DataContext is
        /// not a ColorSelectionViewModel are ignored, and so are all taps while the controller has
        /// no BackgroundHelper.
        /// </summary>
        private void TintTapped(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            var fe = e.OriginalSource as FrameworkElement;
            if (fe != null)
            {
                var colorSelection = fe.DataContext as ColorSelectionViewModel;
                if (colorSelection != null && MyController.BackgroundHelper != null)
                {
                    MyController.BackgroundHelper.TintTapped(colorSelection);
                }
            }
        }

        /// <summary>
        /// Shows a modal dialog that closes itself after 60 seconds. ShowDialog blocks this handler
        /// until the dialog closes, and _msgWindow keeps the reference so LeavingForm can close it
        /// early.
        /// </summary>
        private void MyController_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                _msgWindow = new KioskMessageWindowXL { DataContext = model, AutoDismissSeconds = 60 };
                _msgWindow.ShowDialog();
            }
        }
        #endregion

        #region Controller Helper

        /// <summary>
        /// Re-reads and casts DataContext on every access. Callers dereference the result without
        /// checking it, so DataContext must be an IController before any handler here runs.
        /// </summary>
        private FormCalendarComposition.IController MyController
        {
            get { return DataContext as FormCalendarComposition.IController; }
        }

        #endregion

        #region Custom Events

        /// <summary>
        /// Captures the tray when it loads and activates it immediately. This covers the case where
        /// EnteringForm ran before the tray existed.
        /// </summary>
        private void BottomTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            _bottomTrayContent = sender as BottomTrayContent;
            if (_bottomTrayContent != null)
            {
                _bottomTrayContent.Activate();
            }
        }

        private void BottomBackgroundTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            _bottomBackgroundTrayContent = sender as BottomBackgroundTrayContent;
        }

        private void BottomLayoutTrayContent_Loaded(object sender, RoutedEventArgs e)
        {
            _bottomLayoutTrayContent = sender as BottomLayoutTrayContent;
        }

        /// <summary>
        /// The button's DataContext may be a duplex page or a single page, and each type is checked
        /// separately. Whichever model the button carries is passed to PageTapped. A DataContext of
        /// any other type leaves the tap unhandled.
        /// </summary>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            var btn = (FrameworkElement) e.OriginalSource;

            var page = btn.DataContext as DuplexCalendarPageViewModel;
            if (page != null) MyController.PageTapped(page);

            var spp = btn.DataContext as CalendarPageViewModel;
            if (spp != null) MyController.PageTapped(spp);
        }

        /// <summary>
        /// Only taps whose DataContext is a SelectionImageViewModel reach the controller.
        /// </summary>
        private void Image_Tapped(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            var btn = (FrameworkElement) e.OriginalSource;
            var vm = btn.DataContext as SelectionImageViewModel;
            if (vm != null) MyController.ImageTapped(vm);
        }

        /// <summary>
        /// Only taps whose DataContext is a GridBackgroundViewModel reach the controller.
        /// </summary>
        private void GridBackground_Tapped(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();

            var btn = (FrameworkElement)e.OriginalSource;
            var vm = btn.DataContext as GridBackgroundViewModel;

            if (vm != null)
                MyController.GridBackgroundTapped(vm);
        }

        /// <summary>
        /// Only taps whose DataContext is a GridStyleViewModel reach the controller.
        /// </summary>
        private void GridStyle_Tapped(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();

            var btn = (FrameworkElement)e.OriginalSource;
            var vm = btn.DataContext as GridStyleViewModel;

            if (vm != null)
                MyController.GridStyleTapped(vm);
        }

        /// <summary>
        /// A design group tap needs both a DesignGroupViewModel DataContext and a controller
        /// BackgroundHelper; otherwise it is ignored.
        /// </summary>
        private void DesignGroup_Click(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();

            var btn = (FrameworkElement)e.OriginalSource;
            var vm = btn.DataContext as DesignGroupViewModel;

            if (vm != null && MyController.BackgroundHelper != null)
                MyController.BackgroundHelper.DesignGroupSelected(vm);
        }
        #endregion

        #region navigation handling

        /// <summary>
        /// Moves one page back with -1. The matching Next handler passes +1.
        /// </summary>
        private void PreviousChevron_Click(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            MyController.ChangePage(-1);
        }

        private void NextChevron_Click(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            MyController.ChangePage(1);
        }
        #endregion

        #region Layout Panel Expand/Collapse

        /// <summary>
        /// Animated margin value for the editor panel. It is never assigned directly in this code;
        /// it only changes through BeginAnimation in MyController_AnimateEditorPanel. The
        /// registered default is a zero margin.
        /// </summary>
        public Thickness EditorGridMargin
        {
            get { return (Thickness)GetValue(EditorGridMarginProperty); }
            set { SetValue(EditorGridMarginProperty, value); }
        }

        public static readonly DependencyProperty EditorGridMarginProperty =
            DependencyProperty.Register("EditorGridMargin", typeof(Thickness), typeof(CalendarCompositionContainer),
                new UIPropertyMetadata(new Thickness(0)));

        /// <summary>
        /// In EditsVisible mode the panel animates to a zero margin; in any other mode it animates
        /// to a top margin of -540. Each run starts from _editorPanel's current Margin and lasts
        /// 300 ms. BeginAnimation replaces any animation already running on the property.
        /// </summary>
        private void MyController_AnimateEditorPanel()
        {
            if (MyController.PageMode == ViewDuplexCalendarPage.EditsVisible)
            {
                _editorGridMarginAnimation.From = _editorPanel.Margin;
                _editorGridMarginAnimation.To = oldEditorGridMargin;
            }
            else
            {
                _editorGridMarginAnimation.From = _editorPanel.Margin;
                _editorGridMarginAnimation.To = newEditorGridMargin;
            }

            _editorGridMarginAnimation.Duration = TimeSpan.FromMilliseconds(300);
            BeginAnimation(EditorGridMarginProperty, _editorGridMarginAnimation);
        }
        #endregion

        #region Edits Tray Handling

        /// <summary>
        /// Restarts the idle tip countdown and collapses every expandable item in the edits tray,
        /// if the tray's stack panel has loaded.
        /// </summary>
        private void CloseEditsTrayButton_Click(object sender, RoutedEventArgs e)
        {
            ResetTipTimer();
            if (_editTrayItemsStackPanel != null) _editTrayItemsStackPanel.CollapseAllExpandableItems();
        }

        private void EditTrayItemStackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            _editTrayItemsStackPanel = sender as ExpandableItemStackPanel;
        }
        #endregion

        #region tip Animation Timers

        /// <summary>
        /// _startTipTimer is the idle countdown and _tipAnimationTimer limits how long the tips
        /// highlight stays on. _resetTipTimer tells StopTipTimer whether it is being called for a
        /// restart or for a real expiry. Example: entering at 0 s and tapping at 10 s restarts the
        /// countdown; with no further taps it fires at 25 s, and the tips highlight then stays on
        /// until 40 s.
        /// </summary>
        DispatcherTimer _tipAnimationTimer = null;
        DispatcherTimer _startTipTimer = null;
        DispatcherTimer _calloutAnimationTimer = null;
        bool _resetTipTimer = false;
        /// <summary>
        /// Turns on the tips highlight and arms a 15-second timer whose tick turns it off again
        /// through StopTipAnimation.
        /// </summary>
        private void StartTipAnimation()
        {
            CalendarTips.DrawAttentionEnabled = true;

            _tipAnimationTimer = new DispatcherTimer();
            _tipAnimationTimer.Interval = TimeSpan.FromSeconds(15);
            _tipAnimationTimer.Tick += TipAnimationTimer_Tick;
            _tipAnimationTimer.Start();
        }

        private void TipAnimationTimer_Tick(object sender, EventArgs e)
        {
            StopTipAnimation();
        }

        /// <summary>
        /// Only acts while the animation timer exists. It clears the highlight, detaches the tick
        /// handler so the timer can no longer call back, and drops the reference.
        /// </summary>
        private void StopTipAnimation()
        {
            if (_tipAnimationTimer != null)
            {
                CalendarTips.DrawAttentionEnabled = false;

                _tipAnimationTimer.Stop();
                _tipAnimationTimer.Tick -= TipAnimationTimer_Tick;
                _tipAnimationTimer = null;
            }
        }


        /// <summary>
        /// Arms the 15-second idle countdown. Its tick ends in StopTipTimer, which starts the tips
        /// animation.
        /// </summary>
        private void StartTipTimer()
        {
            _startTipTimer = new DispatcherTimer();
            _startTipTimer.Interval = TimeSpan.FromSeconds(15);
            _startTipTimer.Tick += StartTipTimer_Tick;
            _startTipTimer.Start();
        }

        private void StartTipTimer_Tick(object sender, EventArgs e)
        {
            StopTipTimer();
        }

        /// <summary>
        /// Expiry and restart both pass through here. Without the reset flag, the countdown has
        /// really expired and the tips animation starts; with it, the animation is skipped. The
        /// flag is cleared so the next expiry behaves normally.
        /// </summary>
        private void StopTipTimer()
        {
            if (_startTipTimer != null)
            {
                if (!_resetTipTimer) StartTipAnimation();

                _startTipTimer.Stop();
                _startTipTimer.Tick -= StartTipTimer_Tick;
                _startTipTimer = null;

                _resetTipTimer = false;
            }
        }
        
        #endregion


        #region Callout Animation

        /// <summary>
        /// Configuration section and key used to read the callout highlight length.
        /// </summary>
        private const string AUTO_COLLAGE_SETTINGS = "AutoCollagePrivate";
        private const string EXPRESS_BUTTON_ANIMATION_LENGTH = "ExpressModeButtonAnimationInSeconds";

        /// <summary>
        /// Restarts the countdown only while it is still running. Once it has fired and been
        /// cleared, later taps no longer restart it, and the tips animation is not shown a second
        /// time.
        /// </summary>
        private void ResetTipTimer()
        {
            if (_startTipTimer != null)
            {
                _resetTipTimer = true;
                StopTipTimer();
                StartTipTimer();
            }
        }

        /// <summary>
        /// Turns on the attention highlight for the layout, background, grid style and grid
        /// background items. A one-shot timer turns it off again. Its length in seconds comes from
        /// Cfg.GetInt under the section and key above, with 5 passed along with them.
        /// </summary>
        private void StartCalloutAnimation()
        {
            int ExpressButtonAnimationLength = 5; //value is seconds
            ExpressButtonAnimationLength = Cfg.GetInt(AUTO_COLLAGE_SETTINGS, EXPRESS_BUTTON_ANIMATION_LENGTH, ExpressButtonAnimationLength);

            _layoutExpandableItem.DrawAttentionEnabled = true;
            _backgroundExpandableItem.DrawAttentionEnabled = true;
            _gridStyleExpandableItem.DrawAttentionEnabled = true;
            _gridBackgroundExpandableItem.DrawAttentionEnabled = true;

            _calloutAnimationTimer = new DispatcherTimer();
            _calloutAnimationTimer.Interval = TimeSpan.FromSeconds(ExpressButtonAnimationLength);
            _calloutAnimationTimer.Tick += CalloutAnimationTimer_Tick;
            _calloutAnimationTimer.Start();
        }

        private void CalloutAnimationTimer_Tick(object sender, EventArgs e)
        {
            StopCalloutAnimation();
        }

        /// <summary>
        /// The null check makes repeated calls harmless. This matters because tray events, the
        /// close edit panel button and LeavingForm can all call this after the timer has already
        /// ended it.
        /// </summary>
        private void StopCalloutAnimation()
        {
            if (_calloutAnimationTimer != null)
            {
                _layoutExpandableItem.DrawAttentionEnabled = false;
                _backgroundExpandableItem.DrawAttentionEnabled = false;
                _gridStyleExpandableItem.DrawAttentionEnabled = false;
                _gridBackgroundExpandableItem.DrawAttentionEnabled = false;

                _calloutAnimationTimer.Stop();
                _calloutAnimationTimer.Tick -= CalloutAnimationTimer_Tick;
                _calloutAnimationTimer = null;
            }
        }
        #endregion

        #region DragWindow animation
        /// <summary>
        /// Delays showing the drag preview. A drag that ends within 333 ms closes and clears
        /// _dragWindow first, so the tick finds nothing to show and the preview never appears.
        /// </summary>
        DispatcherTimer _showDragWindowTimer = null;
        private void StartDragWindowTimer()
        {
            // Only one delay timer can exist at a time; further calls during a pending delay are
            // ignored.
            if (_showDragWindowTimer == null)
            {
                _showDragWindowTimer = new DispatcherTimer();
                _showDragWindowTimer.Interval = TimeSpan.FromMilliseconds(333);
                _showDragWindowTimer.Tick += ShowDragWindowTimer_Tick;
                _showDragWindowTimer.Start();
            }
        }
        /// <summary>
        /// One-shot tick: the timer is stopped and released before the window is shown, and Show is
        /// skipped if the window is already visible.
        /// </summary>
        private void ShowDragWindowTimer_Tick(object sender, EventArgs e)
        {
            if (_showDragWindowTimer != null)
            {
                _showDragWindowTimer.Stop();
                _showDragWindowTimer.Tick -= ShowDragWindowTimer_Tick;
                _showDragWindowTimer = null;

                if (_dragWindow != null && !_dragWindow.IsVisible)
                {
                    _dragWindow.Show();
                }
            }
        }
        #endregion

        #region Drag/Drop Handling
        /// <summary>
        /// Longest side, in device-independent units, of the drag preview built from a layout
        /// element picture.
        /// </summary>
        private const double MAX_DRAG_BITMAP_SIZE = 200d;

        /// <summary>
        /// Holds either a SelectionImageViewModel (dragged from the selected set) or a
        /// VisualLayoutElement (dragged from the page). The drop logic branches on which one it is,
        /// and ResetDrag sets it back to null.
        /// </summary>
        private object _dragDropModel = null;
        private Window _dragWindow = null;
        /// <summary>
        /// True from a press that created a drag window until ResetDrag. While it is true, new
        /// presses do not start another drag.
        /// </summary>
        private bool _dragging = false;
        private DispatcherTimer _forceTouchUpTimer = null;
        /// <summary>
        /// UniqueID of the picture under the drop point. The replace path uses it to know which
        /// picture to swap out.
        /// </summary>
        private string _targetImageID;
        /// <summary>
        /// Mask background saved before the add-or-replace popup opens and restored by each popup
        /// button.
        /// </summary>
        private Brush _saveBackground;
        /// <summary>
        /// Touch device and starting point recorded on touch-down. Touch-move uses them to release
        /// the scroll viewer's capture, and the force-touch-up timer uses them to build a synthetic
        /// touch-up.
        /// </summary>
        private TouchDevice _touchDevice;
        private TouchPoint _originalTouchPoint;
        /// <summary>
        /// Ensures the scroll viewer's touch capture is released at most once per touch.
        /// </summary>
        private bool _scrollBarReleased;

        /// <summary>
        /// Page chosen when a drop is resolved. It is kept in a field because the popup button
        /// handlers act on it later.
        /// </summary>
        CalendarPageViewModel _pageToUpdate = null;


        /// <summary>
        /// Decides whether a press starts a drag and, if it does, builds the preview window; it
        /// returns true only when a window was created. A selected-set thumbnail uses its
        /// selectedset rendering at that rendering's own size. A page picture is scaled to fit a
        /// 200-unit box. The window is created here but shown later by the drag window timer.
        /// </summary>
        private  bool TestAndDoDragWindow(Point position, HitTestResult hitTestResult)
        {
            var dragging = false;
            //Check if we are already dragging or if hitTestResult is not valid
            if (_dragging != true && hitTestResult != null && hitTestResult.VisualHit != null)
            {
                var hitElement = hitTestResult.VisualHit as FrameworkElement;
                if (hitElement != null)
                {
                    if (hitElement.DataContext is SelectionImageViewModel)
                    {
                        if (hitElement.Parent != null)
                        {
                            // The hit visual is often a child inside the thumbnail template, so
                            // the code walks up to the enclosing SelectedSetThumbnail and uses
                            // that thumbnail's view model.
                            var selectedSetThumb = WpfGuiUtils.FindParentOfType<SelectedSetThumbnail>(hitElement.Parent);
                            if (selectedSetThumb != null)
                            {
                                var selctionImageViewModel = selectedSetThumb.DataContext as SelectionImageViewModel;
                                if (selctionImageViewModel != null)
                                {
                                    // Starts a drag only when the thumbnail has a selectedset
                                    // rendering with image data; otherwise the press is ignored.
                                    if (selctionImageViewModel.Renderings.ContainsKey("selectedset"))
                                    {
                                        var renderingSource =
                                            selctionImageViewModel.Renderings["selectedset"].ImageData;
                                        if (renderingSource != null)
                                        {
                                            _dragDropModel = selctionImageViewModel;
                                            _dragWindow = new Window
                                            {
                                                WindowStyle = WindowStyle.None,
                                                BorderThickness = new Thickness(0),
                                                AllowsTransparency = true,
                                                ResizeMode = ResizeMode.NoResize,
                                                Width = renderingSource.Width,
                                                Height = renderingSource.Height,
                                            };
                                            // Centres the preview horizontally on the pointer,
                                            // with its top edge at the pointer's Y position.
                                            _dragWindow.Left = position.X - (_dragWindow.Width*.5);
                                            _dragWindow.Top = position.Y;
                                            var background = new ImageBrush(renderingSource)
                                            {
                                                Opacity = .5
                                            };
                                            // A frozen brush can no longer change and skips change
                                            // notification; the CanFreeze check avoids the
                                            // exception Freeze throws on brushes that cannot be
                                            // frozen.
                                            if (background.CanFreeze)
                                            {
                                                background.Freeze();
                                            }
                                            _dragWindow.Background = background;

                                            dragging = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the hit element is not bound to a layout element but to the layout
                        // editor itself, the code looks for the picture under the mouse inside it.
                        var visualElement = hitElement.DataContext as VisualLayoutElement;
                        if (hitElement.DataContext != null && visualElement == null)
                        {
                            var wpfVisualLayout = hitElement.DataContext as WPFVisualLayout;
                            if (wpfVisualLayout != null && wpfVisualLayout.PageTextImage != null)
                            {
                                // A hit on a Path or Grid over a page that has a text image
                                // deletes the current picture instead of starting a drag, and the
                                // method returns false.
                                if (hitTestResult.VisualHit is System.Windows.Shapes.Path ||
                                    hitTestResult.VisualHit is Grid)
                                {
                                    MyController.DoDeleteCurrentPicture();
                                }
                                else
                                {
                                    // The position is taken relative to the layout's ItemsControl,
                                    // because that is the frame GetLayoutElement works in.
                                    var point = Mouse.GetPosition(wpfVisualLayout.ItemsControl);
                                    visualElement = wpfVisualLayout.GetLayoutElement(point);
                                }
                            }
                        }
                        // The _dragWindow null check keeps a window that already exists from being
                        // replaced.
                        if (visualElement != null && visualElement.Image != null && _dragWindow == null)
                        {
                            _dragDropModel = visualElement;
                            _dragWindow = new Window
                            {
                                WindowStyle = WindowStyle.None,
                                BorderThickness = new Thickness(0),
                                AllowsTransparency = true,
                                ResizeMode = ResizeMode.NoResize
                            };
                            // Fits the image into a 200-unit box while keeping its aspect ratio. A
                            // 400x300 image gives a ratio of 1.33, which makes the window 200 wide
                            // and 150 high. A 300x600 image gives 0.5, which makes it 100 wide and
                            // 200 high.
                            double aspectRatio = visualElement.Image.Width / visualElement.Image.Height;
                            if (aspectRatio >= 1.0)
                            {
                                _dragWindow.Width = MAX_DRAG_BITMAP_SIZE;
                                _dragWindow.Height = _dragWindow.Width / aspectRatio;
                            }
                            else
                            {
                                _dragWindow.Height = MAX_DRAG_BITMAP_SIZE;
                                _dragWindow.Width = _dragWindow.Height * aspectRatio;
                            }
                            _dragWindow.Left = position.X - (_dragWindow.Width * .5);
                            _dragWindow.Top = position.Y;
                            var background = new ImageBrush(visualElement.Image)
                            {
                                Opacity = .5
                            };
                            if (background.CanFreeze)
                            {
                                background.Freeze();
                            }
                            _dragWindow.Background = background;

                            dragging = true;
                        }
                    }
                }
            }
            return dragging;
        }

        /// <summary>
        /// Resolves a drop from the release hit test. Drops on the back cover are cancelled. A drop
        /// on a picture can add, replace or swap. A drop on an empty part of the layout can add a
        /// picture. A drop on a page thumbnail can move a layout picture to that page. Every path
        /// clears the drag state except the one that opens the add-or-replace popup, where the
        /// popup's buttons clear it.
        /// </summary>
        private void VerifyAndReplaceOrAddImage(HitTestResult result)
        {
            if (result != null && result.VisualHit != null)
            {
                var element = result.VisualHit as FrameworkElement;
                if (element != null)
                {
                    // For duplex products the current print model is either a single page or a
                    // duplex pair; for a pair, its top page is the one that receives the drop.
                    if (MyController.IsDuplexProduct)
                    {
                        if (MyController.CurrentPrintModel is CalendarPageViewModel)
                        {
                            _pageToUpdate = MyController.CurrentPrintModel as CalendarPageViewModel;
                        }
                        else
                        {
                            _pageToUpdate = (MyController.CurrentPrintModel as DuplexCalendarPageViewModel).TopPage;
                        }
                    }
                    else
                    {
                        _pageToUpdate = MyController.CurrentPrintModel as CalendarPageViewModel;
                    }


                    // The back cover accepts no drops of any kind.
                    if (_pageToUpdate.IsBackCover)
                    {
                        ResetDrag();
                        return;
                    }

                    // When the element is bound to the layout editor rather than to a picture, the
                    // picture under the mouse is looked up instead.
                    var vle = element.DataContext as VisualLayoutElement;
                    if (vle == null)
                    {
                        var wpfVisualLayout = element.DataContext as WPFVisualLayout;
                        if (wpfVisualLayout != null && wpfVisualLayout.PageTextImage != null)
                        {
                            var point = Mouse.GetPosition(wpfVisualLayout.ItemsControl);
                            vle = wpfVisualLayout.GetLayoutElement(point);
                        }
                    }

                    if (vle != null && vle.ProductInputImage != null)
                    {
                        // Selects the target picture in the layout editor before any add, replace
                        // or swap.
                        SetPageToUpdateOnPictureDrop(vle);

                        _targetImageID = vle.ProductInputImage.UniqueID;
                        // Dropping a picture onto a picture with the same source image just
                        // cancels the drag.
                        if (!SameSourceImage(_dragDropModel, vle.ProductInputImage))
                        {
                            if (_dragDropModel is SelectionImageViewModel)
                            {
                                _saveBackground = _popupMask.Background;
                                // If the page still has room, the user chooses between adding and
                                // replacing in a popup. If the page is full, the target picture is
                                // replaced directly.
                                if (MyController.CanAddPictureToPage(_pageToUpdate))
                                {
                                    // A fully transparent but non-null brush keeps the mask
                                    // hit-testable. This blocks input to the view behind the popup
                                    // without darkening it.
                                    _popupMask.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
                                    _popupMask.Visibility = Visibility.Visible;
                                    _addReplacePicturePopupDlg.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    VerifyAndAddImage(_pageToUpdate, true);
                                }
                            }
                            else
                            {
                                //if the source image is different, then it could be a SelectionImageViewModel or a VisualLayoutElement
                                var vleSource = _dragDropModel as VisualLayoutElement;
                                // Dropping one page picture onto a different one swaps the two.
                                // Any other model type just ends the drag.
                                if (vleSource != null)
                                {
                                    MyController.SwapImages(vle, vleSource);
                                    ResetDrag();
                                }
                                else
                                {
                                    ResetDrag();
                                }
                            }
                        }
                        else
                        {
                            ResetDrag();
                        }
                        return;
                    }

                    // A drop on an empty area of the layout adds the picture only while the page
                    // has room; a full page gives no feedback here.
                    if (element.DataContext is WPFVisualLayout)
                    {
                        if (MyController.CanAddPictureToPage(_pageToUpdate))
                        {
                            VerifyAndAddImage(_pageToUpdate);
                        }
                    }
                    else if ((element is Image || element is CalendarPageThumbnail || element is DuplexCalendarPageThumbnail)
                        && ((element.DataContext is CalendarPageViewModel && !(element.DataContext as CalendarPageViewModel).IsBackCover) 
                        || (element.DataContext is DuplexCalendarPageViewModel && !(element.DataContext as DuplexCalendarPageViewModel).TopPage.IsBackCover)))
                    {
                        // Reached for a drop on an Image or page thumbnail whose page, or whose
                        // duplex top page, is not the back cover. Only layout pictures move this
                        // way, because AddImageToBottomTrayPage ignores a null element and
                        // selected-set models cast to null.
                        if (element.DataContext is CalendarPageViewModel)
                        {
                            AddImageToBottomTrayPage(element.DataContext as CalendarPageViewModel,
                                _dragDropModel as VisualLayoutElement);
                        }
                        else
                        {
                            AddImageToBottomTrayPage((element.DataContext as DuplexCalendarPageViewModel).TopPage,
                                _dragDropModel as VisualLayoutElement);
                        }
                    }
                    ResetDrag();
                }
                else
                {
                    ResetDrag();
                }
            }
            else
            {
                ResetDrag();
            }
        }

        /// <summary>
        /// Duplex products only act when the picture belongs to the layout editor's own data; they
        /// then select it and re-derive the page from the current print model. Single products
        /// always select the target picture.
        /// </summary>
        private void SetPageToUpdateOnPictureDrop(VisualLayoutElement vle)
        {
            if (MyController.IsDuplexProduct)
            {
                if (_wpfVisualLayout.Data.Contains(vle))
                {
                    //we are in a wpfvisualLayout Front or Back, so we want to copy our image in the proper spot in the current page

                    _wpfVisualLayout.SetSelectedElement(vle.ProductInputImage.UniqueID);
                    if (MyController.CurrentPrintModel is CalendarPageViewModel)
                    {
                        _pageToUpdate = MyController.CurrentPrintModel as CalendarPageViewModel;
                    }
                    else
                    {
                        _pageToUpdate = (MyController.CurrentPrintModel as DuplexCalendarPageViewModel).TopPage;
                    }
                }
            }
            else
            {
                
                _wpfVisualLayout.SetSelectedElement(vle.ProductInputImage.UniqueID);
            }
        }

        /// <summary>
        /// Two pictures count as the same source when their Source.Source.Identifier values are
        /// equal. The result is false whenever the target is not ProductEdits, or when a dragged
        /// layout picture is not ProductEdits.
        /// </summary>
        private bool SameSourceImage(object dragDropModel, IProductInputImage productInputImage)
        {
            var SameSource = false;
            var editSelectTo = productInputImage as ProductEdits;
            if (editSelectTo != null)
            {
                if (dragDropModel is SelectionImageViewModel)
                {
                    var selectionImage = dragDropModel as SelectionImageViewModel;
                    SameSource = editSelectTo.Source.Source.Identifier == selectionImage.InputSource.Source.Identifier;
                }
                else if (dragDropModel is VisualLayoutElement)
                {
                    var editSelectFrom = (dragDropModel as VisualLayoutElement).ProductInputImage as ProductEdits;
                    if (editSelectFrom != null)
                    {
                        SameSource = editSelectTo.Source.Source.Identifier == editSelectFrom.Source.Source.Identifier;
                    }
                }
            }
            return SameSource;
        }

        /// <summary>
        /// Acts only for selected-set drags. If a picture with the same input source is already on
        /// the page, a PictureAlreadyOnPage message is shown. Otherwise the picture is added to the
        /// current print model, or it replaces _targetImageID on _pageToUpdate when replaceImage is
        /// true. A null page or the back cover searches page index 0. The drag is cleared on every
        /// path.
        /// </summary>
        private void VerifyAndAddImage(CalendarPageViewModel pageToUpdate, bool replaceImage = false)
        {
            var pageIndex = 0;
            if (pageToUpdate != null && !pageToUpdate.IsBackCover)
            {
                pageIndex = pageToUpdate.Page.PageIndex;
            }

            if (_dragDropModel is SelectionImageViewModel)
            {
                var selectionImageViewModel = _dragDropModel as SelectionImageViewModel;
                if (selectionImageViewModel != null)
                    if (MyController.FindItemWithSource(pageIndex, selectionImageViewModel.InputSource) == null)
                    {
                        if (!replaceImage)
                        {
                            MyController.AddImageToPage(MyController.CurrentPrintModel, selectionImageViewModel);
                        }
                        else
                        {
                            {
                                MyController.ReplaceImageInPage(_pageToUpdate,_dragDropModel as SelectionImageViewModel,_targetImageID);
                            }
                        }
                    }
                    else
                    {
                        var messageBoxModel = new MessageBoxModel
                        {
                            ContentText =
                                MediaSupport.Instance.GetTextString("FormPhotoBookCompositionXL.PictureAlreadyOnPage")
                        };
                        Controller_ShowMessageBox(messageBoxModel);
                    }
            }
            ResetDrag();
        }

        /// <summary>
        /// Moves a layout picture onto another page's thumbnail. Nothing happens when the target is
        /// the current print model or when either argument is null. If the target page has room,
        /// the picture is moved unless a picture with the same source identifier is already there.
        /// If the page is full, a TooManyImages message is shown with the page's MaxNumInputs
        /// substituted in.
        /// </summary>
        private void AddImageToBottomTrayPage(CalendarPageViewModel pageToUpdate, VisualLayoutElement elementToAdd)
        {
            if (pageToUpdate != null && elementToAdd != null)
            {
                _pageToUpdate = pageToUpdate;

                if (MyController.CurrentPrintModel != pageToUpdate)
                {
                    if (MyController.CanAddPictureToPage(pageToUpdate))
                    {
                        var editsTosource = elementToAdd.ProductInputImage as ProductEdits;
                        if (editsTosource != null &&
                            MyController.FindItemWithProductEditsID(pageToUpdate.Page.PageIndex,
                                editsTosource.Source.Source.Identifier) == null)
                        {
                            MyController.RemoveImageFromPage(elementToAdd);
                            MyController.AddImageToPage(pageToUpdate, elementToAdd);
                        }
                    }
                    else
                    {
                        var messageBoxModel = new MessageBoxModel
                        {
                            ContentText = MediaSupport.Instance.GetTextStringSubst(
                                "FormPhotoBookCompositionXL.TooManyImages",
                                new[]
                                {
                                    pageToUpdate.Page.MaxNumInputs.ToString()
                                })
                        };
                        Controller_ShowMessageBox(messageBoxModel);
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the model and the dragging flag; the preview window is closed by the
        /// pointer-up handlers.
        /// </summary>
        private void ResetDrag()
        {
            _dragDropModel = null;
            _dragging = false;
        }

        /// <summary>
        /// Each popup button hides the popup and mask and restores the saved mask background. Add
        /// and Replace then call VerifyAndAddImage, which clears the drag, and Close clears it
        /// directly.
        /// </summary>
        private void AddReplacePicturePopup_AddPicture(object sender, RoutedEventArgs e)
        {
            _addReplacePicturePopupDlg.Visibility = Visibility.Collapsed;
            _popupMask.Visibility = Visibility.Collapsed;
            _popupMask.Background = _saveBackground;

            VerifyAndAddImage(_pageToUpdate);
        }

        private void AddReplacePicturePopup_ReplacePicture(object sender, RoutedEventArgs e)
        {
            _addReplacePicturePopupDlg.Visibility = Visibility.Collapsed;
            _popupMask.Visibility = Visibility.Collapsed;
            _popupMask.Background = _saveBackground;

            VerifyAndAddImage(_pageToUpdate, true);
        }

        private void AddReplacePicturePopup_CloseAddReplacePopup(object sender, RoutedEventArgs e)
        {
            _addReplacePicturePopupDlg.Visibility = Visibility.Collapsed;
            _popupMask.Visibility = Visibility.Collapsed;
            _popupMask.Background = _saveBackground;

            ResetDrag();
        }

        /// <summary>
        /// Shows the same 60-second modal dialog as MyController_ShowMessageBox, but this instance
        /// is not stored in _msgWindow, so LeavingForm cannot close it.
        /// </summary>
        private void Controller_ShowMessageBox(MessageBoxModel model)
        {
            if (model != null)
            {
                var window = new KioskMessageWindowXL { DataContext = model, AutoDismissSeconds = 60 };
                window.ShowDialog();
            }
        }
        #endregion

        #region methods for mouse and touch input

        /// <summary>
        /// Only a left-button press can start a drag; any press restarts the idle tip countdown.
        /// The move and up handlers are attached only when a drag starts and are removed again on
        /// release, so plain clicks cost nothing further.
        /// </summary>
        private void CalendarContainer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var position = e.GetPosition(this);
            var hitTestResult = WpfGuiUtils.HitTestVisible(this, position, true);

            ResetTipTimer();
            //Check for clicking on an image; if the  click finds an image then set things up for drag/drop
            if (_dragging != true && TestAndDoDragWindow(position, hitTestResult))
            {
                _dragging = true;
                PreviewMouseMove += CalendarCompositionContainer_PreviewMouseMove;
                PreviewMouseUp += CalendarContainer_PreviewMouseUp;
                StartDragWindowTimer();
            }
        }
        
        /// <summary>
        /// Keeps the preview centred under the pointer while the left button stays down. Only
        /// layout pictures feed HandleMove.
        /// </summary>
        void CalendarCompositionContainer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_dragDropModel != null)
                {
                    var position = e.GetPosition(this);
                    _dragWindow.Left = position.X - (_dragWindow.Width*.5);
                    _dragWindow.Top = position.Y;

                    if (_dragDropModel is VisualLayoutElement)
                    {
                        HandleMove(position);
                    }

                }
            }
        }

        /// <summary>
        /// Handles release only while a preview window exists. The release point is hit-tested,
        /// with false as the last argument unlike on press, and the drop is resolved. The handlers
        /// are detached first, so a later release does not run this again.
        /// </summary>
        void CalendarContainer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_dragWindow != null)
            {
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    PreviewMouseMove -= CalendarCompositionContainer_PreviewMouseMove;
                    PreviewMouseUp -= CalendarContainer_PreviewMouseUp;
                    _dragWindow.Close();
                    _dragWindow = null;

                    if (_dragDropModel is VisualLayoutElement)
                    {
                        ReleaseMouseCapture();
                        _lastPictureMovePoint = new Point(0, 0);
                    }

                    var position = e.GetPosition(this);
                    var hitTestResult = WpfGuiUtils.HitTestVisible(this, position, false);
                    
                    VerifyAndReplaceOrAddImage(hitTestResult);
                }
            }
        }

        /// <summary>
        /// Records the touch device and start point before the hit test. Touch-move needs them for
        /// the scroll viewer release, and the force-touch-up path needs the device.
        /// </summary>
        private void CalendarContainer_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            var position = e.GetTouchPoint(this);
            var hitTestResult = WpfGuiUtils.HitTestVisible(this, position.Position, true);
            _originalTouchPoint = position;
            _touchDevice = e.TouchDevice;
            _scrollBarReleased = false;

            ResetTipTimer();

            //Check for clicking on an image; if the  click finds an image then set things up for drag/drop
            if (_dragging != true && TestAndDoDragWindow(position.Position, hitTestResult))
            {
                _dragging = true;
                PreviewTouchMove += CalendarCompositionContainer_PreviewTouchMove;
                PreviewTouchUp += CalendarCompositionContainer_PreviewTouchUp;
                StartDragWindowTimer();
                StartForceTouchUpTimer();
            }
        }

        /// <summary>
        /// Every move restarts the 100 ms force-up timer, so a touch that stays still for 100 ms
        /// ends as if the finger had lifted.
        /// </summary>
        private void CalendarCompositionContainer_PreviewTouchMove(object sender, TouchEventArgs e)
        {
            if (_dragDropModel != null)
            {
                //this timer helps with an issue of not getting a touch up event sometimes, which will cause
                //some real problems in some places of our pcp
                ResetForceTouchUpTimer();

                var position = e.GetTouchPoint(this);
                _dragWindow.Left = position.Position.X - (_dragWindow.Width * .5);
                _dragWindow.Top = position.Position.Y;

                // The scrollbar initially get the touch capture when the user first touches the image src element.
                // Once they have moved their finger up a quarter of screen release the touch capture so that it did not get the touch move event,
                // and make sure it is not manipulable again.
                if (!_scrollBarReleased)
                {
                    // Releases the selected-set scroll viewer's touch capture once the finger has
                    // moved up by more than a quarter of the tray height. For example, with a tray
                    // 400 high and a touch starting at Y 900, the release happens below Y 800.
                    // Setting IsManipulationEnabled to false and back to true is part of that
                    // release.
                    if (_bottomTrayContent != null && position.Position.Y < _originalTouchPoint.Position.Y - (_bottomTrayContent.Height/4.0))
                    {
                        var ScrollViewer = _bottomTrayContent.GetSelectedSetScrollViewer();
                        ScrollViewer.ReleaseTouchCapture(_touchDevice);
                        ScrollViewer.IsManipulationEnabled = false;
                        ScrollViewer.IsManipulationEnabled = true;
                        _scrollBarReleased = true;
                        
                    }
                }

                if (_dragDropModel is VisualLayoutElement)
                {
                    HandleMove(position.Position);
                }
            }
        }

        /// <summary>
        /// Reached either from a real touch-up or from ForceTouchUpTimer_Tick. The guard on
        /// _dragWindow makes a second arrival after the drop has been handled do nothing.
        /// </summary>
        private void CalendarCompositionContainer_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            if (_dragWindow != null)
            {
                if (_forceTouchUpTimer != null)
                {
                    StopForceTouchUpTimer();
                }
                PreviewTouchMove -= CalendarCompositionContainer_PreviewTouchMove;
                PreviewTouchUp -= CalendarCompositionContainer_PreviewTouchUp;
                _dragWindow.Close();
                _dragWindow = null;

                if (_dragDropModel is VisualLayoutElement)
                {
                    ReleaseMouseCapture();
                    _lastPictureMovePoint = new Point(0, 0);
                }

                var position = e.GetTouchPoint(this);
                var hitTestResult = WpfGuiUtils.HitTestVisible(this, position.Position, false);
                VerifyAndReplaceOrAddImage(hitTestResult);
            }
        }
        #endregion

        #region force touch up timer

        /// <summary>
        /// Creates the 100 ms force-up timer only if none exists, so repeated calls keep a single
        /// instance.
        /// </summary>
        private void StartForceTouchUpTimer()
        {
            if (_forceTouchUpTimer == null)
            {
                _forceTouchUpTimer = new DispatcherTimer();
                _forceTouchUpTimer.Interval = TimeSpan.FromMilliseconds(100);
                _forceTouchUpTimer.Tick += ForceTouchUpTimer_Tick;
                _forceTouchUpTimer.Start();
            }
        }
        private void StopForceTouchUpTimer()
        {
            if (_forceTouchUpTimer != null)
            {
                _forceTouchUpTimer.Stop();
                _forceTouchUpTimer.Tick -= ForceTouchUpTimer_Tick;
                _forceTouchUpTimer = null;
            }
        }
        /// <summary>
        /// Restarts the timer only while one is running, so moves after a touch-up do not re-arm
        /// it.
        /// </summary>
        private void ResetForceTouchUpTimer()
        {
            if (_forceTouchUpTimer != null)
            {
                StopForceTouchUpTimer();
                StartForceTouchUpTimer();
            }
        }
        /// <summary>
        /// Builds a TouchEventArgs from the stored device with a timestamp of 0, so the touch-up
        /// handler reads the device's current position as the drop point.
        /// </summary>
        private void ForceTouchUpTimer_Tick(object sender, EventArgs e)
        {
            if (_forceTouchUpTimer != null)
            {
                StopForceTouchUpTimer();
                CalendarCompositionContainer_PreviewTouchUp(sender, new TouchEventArgs(_touchDevice, 0));
            }
        }
        #endregion

        #region moving VisualLayoutElement picture inside TextureBackground
        /// <summary>
        /// Last pointer position accepted by HandleMove; it is reset to (0,0) whenever a layout
        /// picture is dropped.
        /// </summary>
        Point _lastPictureMovePoint = new Point(0,0);

        /// <summary>
        /// Ignores moves smaller than 5 units on both axes. A move of 5 or more on either axis
        /// becomes the new reference point. From (0,0), a move to (3,4) is ignored, while a move to
        /// (3,6) is stored.
        /// </summary>
        private void HandleMove(Point position)
        {
            double xdiff = Math.Abs(position.X - _lastPictureMovePoint.X);
            double ydiff = Math.Abs(position.Y - _lastPictureMovePoint.Y);

            if (xdiff < 5 && ydiff < 5)
                return;
            
            _lastPictureMovePoint = position;
        }
        #endregion methods for mouse input
        /// <summary>
        /// Closing the edit panel also ends the callout highlight early.
        /// </summary>
        private void CloseEditPanel_Click(object sender, RoutedEventArgs e)
        {
            StopCalloutAnimation();
        }
    }
}
