/*
 * Code-behind of the ornament review page: it wires the page's side images and message windows to
 * the controller held in its DataContext. AttachToViewModelEvents hides the three side images and
 * subscribes to the controller's events, and DetachFromViewModelEvents removes the same handlers,
 * so the two are meant to be called in pairs. Each handler posts its work to this control's
 * Dispatcher, so the fade-ins and message windows run on the page's thread whichever thread raised
 * the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// The ornament review page (FormOrnamentReview): the product's sides (or its single side), each faded in when
    /// the controller says its picture is there, the quantity and the page's buttons; the controller's messages show
    /// as kiosk message windows.
    /// </summary>
    public partial class OrnamentReviewContainer : UserControl
    {
        private const double SIDE_FADE_IN_TIME = 800d;

        private LoggingHelper _logger = new LoggingHelper("OrnamentReviewContainer");
        private FormOrnamentReview.IController _viewModel;

        public OrnamentReviewContainer()
        {
            InitializeComponent();
        }

        public FormOrnamentReview.IController ViewModel
        {
            get
            {
                // The first non-null cast result is cached, so a later DataContext change is not
                // followed; if DataContext is not the controller, this stays null and Attach and
                // Detach do nothing.
                if (_viewModel == null) _viewModel = DataContext as FormOrnamentReview.IController;
                return _viewModel;
            }
        }

        public void AttachToViewModelEvents()
        {
            if (ViewModel != null)
            {
                // The images start invisible on every attach, so each side stays hidden until its
                // own fade-in.
                _sideOneImage.Opacity = 0;
                _sideTwoImage.Opacity = 0;
                _singleSideImage.Opacity = 0;
                // Each call adds one more subscription; calling Attach twice without Detach would
                // run every handler twice.
                ViewModel.ShowMessageBox += OnShowMessageBox;
                ViewModel.ShowMessageImageBox += OnShowMessageImageBox;
                ViewModel.StartSideOneAnimation += OnStartSideOneAnimation;
                ViewModel.StartSideTwoAnimation += OnStartSideTwoAnimation;
            }
        }

        public void DetachFromViewModelEvents()
        {
            if (ViewModel != null)
            {
                ViewModel.ShowMessageBox -= OnShowMessageBox;
                ViewModel.ShowMessageImageBox -= OnShowMessageImageBox;
                ViewModel.StartSideOneAnimation -= OnStartSideOneAnimation;
                ViewModel.StartSideTwoAnimation -= OnStartSideTwoAnimation;
            }
        }

        private void OnStartSideOneAnimation()
        {
            // Side one's picture serves both the double-sided and the single-side images, so both
            // fade in.
            FadeIn(_sideOneImage);
            FadeIn(_singleSideImage);
        }

        private void OnStartSideTwoAnimation()
        {
            FadeIn(_sideTwoImage);
        }

        private void FadeIn(UIElement element)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The explicit From of 0 restarts the fade from invisible, over 800 ms, even if
                // the element is already showing.
                element.BeginAnimation(OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(SIDE_FADE_IN_TIME)));
            }));
        }

        private void OnShowMessageBox(MessageBoxModel model)
        {
            // Null models are ignored.
            if (model != null)
            {
                // Background priority lets pending layout and input work finish first; ShowDialog
                // then blocks this callback until the window closes, with AutoDismissSeconds set
                // to 30.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    new KioskMessageWindowXL { DataContext = model, AutoDismissSeconds = 30 }.ShowDialog();
                }), DispatcherPriority.Background);
            }
        }

        private void OnShowMessageImageBox(KioskMessageImageBoxModel model)
        {
            if (model != null)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    new KioskMessageImageWindowXL { DataContext = model, AutoDismissSeconds = 30 }.ShowDialog();
                }), DispatcherPriority.Background);
            }
        }
    }
}
