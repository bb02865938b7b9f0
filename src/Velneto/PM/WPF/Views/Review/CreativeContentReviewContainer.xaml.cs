/*
 * Fades the review image in whenever the view model raises ReviewImageFadeIn. The control animates
 * its own ReviewImageOpacity dependency property, which the XAML can bind. AttachToViewModelEvents
 * and DetachFromViewModelEvents reset opacity to 0 and hide the product grid. Attach then
 * subscribes AnimateOpacity and Detach unsubscribes it. On each event the storyboard built on the
 * first call runs again from 0 to 1, and the grid is shown. Attach must come after DataContext is
 * set, because ViewModel caches the first non-null DataContext it sees.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Velneto.PM.WPF.Views.Review 
{
    /// <summary>
    /// Interaction logic for CreativeContentReviewContainer.xaml
    /// </summary>
    public partial class CreativeContentReviewContainer : UserControl 
    {
        protected LoggingHelper _logger;
        /// <summary>
        /// Cached view model. A later DataContext change does not replace it.
        /// </summary>
        private CreativeContentReviewForm.IController _viewModel;

        public CreativeContentReviewContainer() 
        {
            InitializeComponent();
            _logger = new LoggingHelper("CreativeContentReviewContainer");
        }

        #region Dependency Properties

        // needed to make animations work on our View Model properties
        public static readonly DependencyProperty ReviewImageOpacityProperty = DependencyProperty.Register("ReviewImageOpacity", typeof(double),
                                                      typeof(CreativeContentReviewContainer), new UIPropertyMetadata(0.0));



        /// <summary>
        /// Current ViewModel provided by data context
        /// </summary>
        public CreativeContentReviewForm.IController ViewModel { 
            get 
            {
                if (_viewModel == null) 
                {
                    // The direct cast throws if DataContext is another type. A null DataContext is
                    // not cached and is read again next time.
                    _viewModel = (CreativeContentReviewForm.IController)this.DataContext;
                }
                return _viewModel;
            } 
        }

        #endregion

        #region Dependency Property Handlers

        #region Event Subscription

        /// <summary>
        /// Subscribe to Review Image Fade In Event
        /// </summary>
        public void AttachToViewModelEvents() 
        {
            if (ViewModel != null) 
            {
                // Opacity and the grid are reset to hidden before subscribing, so the next fade
                // starts from invisible.
                ReviewImageOpacity = 0;
                _productGrid.Visibility = Visibility.Hidden;
                ViewModel.ReviewImageFadeIn += new ReviewImageFadeInHandler(AnimateOpacity);
            }
        }

        /// <summary>
        /// Unsubscribe to Review Image Fade In Event
        /// </summary>
        public void DetachFromViewModelEvents() 
        {
            if (ViewModel != null) 
            {
                ReviewImageOpacity = 0;
                _productGrid.Visibility = Visibility.Hidden;
                // A new delegate instance removes the earlier handler because .NET delegate
                // equality compares target and method.
                ViewModel.ReviewImageFadeIn -= new ReviewImageFadeInHandler(AnimateOpacity);
            }
        }

        /// <summary>
        /// Property to animate image Opacity
        /// </summary>
        public double ReviewImageOpacity 
        {
            // Reads 0.0 until set, which is the default in the registered metadata.
            get { return (double)GetValue(ReviewImageOpacityProperty); }
            set { SetValue(ReviewImageOpacityProperty, value); }
        }

        #endregion

        #endregion
        #region Animation

        private DoubleAnimation _reviewImageOpacityAnimation;
        private Storyboard _reviewImageStoryboard;
        /// <summary>
        /// The fade lasts 800 ms.
        /// </summary>
        private const double OPACITY_STORY_TIME = 800; // milliseconds
        /// <summary>
        /// EaseOut with QuinticEase makes the fade rise fast and settle slowly toward 1.
        /// </summary>
        private EasingMode easeMode = EasingMode.EaseOut;

        /// <summary>
        /// Opacity image increase animation
        /// </summary>
        private void AnimateOpacity() 
        {
            // Invoke runs the work on the control's dispatcher thread and blocks the caller until
            // it finishes.
            Dispatcher.Invoke(new Action(delegate 
            {
                // The animation and storyboard are built once and reused on later fades.
                if (_reviewImageOpacityAnimation == null) 
                {
                    // HoldEnd keeps opacity at 1 after the 800 ms run instead of reverting.
                    DoubleAnimation reviewImageOpacityAnimation = new DoubleAnimation 
                    {
                        FillBehavior = FillBehavior.HoldEnd,
                        EasingFunction = new QuinticEase 
                        {
                            EasingMode = easeMode
                        },
                        Duration = new Duration(System.TimeSpan.FromMilliseconds(OPACITY_STORY_TIME))
                    };

                    _reviewImageOpacityAnimation = reviewImageOpacityAnimation;

                    // Create a storyboard to apply the animation.
                    Storyboard reviewImageStoryboard = new Storyboard();
                    reviewImageStoryboard.Children.Add(reviewImageOpacityAnimation);
                    // Configure the animation to target the property to animate
                    // using the Target Dependency object and DependencyProperty as a
                    // parameters.
                    Storyboard.SetTarget(reviewImageOpacityAnimation, this);
                    // The property path must match the name registered for
                    // ReviewImageOpacityProperty.
                    Storyboard.SetTargetProperty(reviewImageOpacityAnimation, new PropertyPath("ReviewImageOpacity"));

                    _reviewImageStoryboard = reviewImageStoryboard;
                }

                // From and To are set on every call, so each fade restarts at 0 whatever the
                // current value.
                _reviewImageOpacityAnimation.From = 0;
                _reviewImageOpacityAnimation.To = 1;
                _reviewImageStoryboard.Begin();
                // The grid becomes visible as the fade starts. Attach and Detach hide it again.
                _productGrid.Visibility = Visibility.Visible;
            }));
        }

        #endregion
    }
}
