/*
 * A WPF user control that shows one active order. It blinks either its border or its status grid
 * according to the view model's alert state, and it animates its own height and opacity as the
 * order appears, resizes and is removed. Height is animated indirectly: each animation binds
 * Height to the ActiveOrderHeight dependency property, animates that property, and clears the
 * binding on completion so layout takes over again. The add, remove and resize animations share
 * one height DoubleAnimation and one opacity DoubleAnimation, the _animationInProgress flag, and
 * the last recorded height in _currentControlSize. Loading subscribes to the view model's
 * OrderRemoved event, and removal ends by calling CompleteOrder on the order once the collapse
 * finishes.
 */
using Velneto.DPS.ConsumerOrderStatusXL;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// Interaction logic for AssemblyOrderControl.xaml
    /// </summary>
    public partial class AssemblyOrderControl : UserControl
    {
        #region Constructor
        public AssemblyOrderControl()
        {
            this.InitializeComponent();
            // Two blinkers, each with its own timing from the shared config. RefreshAnimations
            // uses the border one for NeedsAttention and the grid one for NeedsImmediateAttention
            // or Error.
            _orderStatusBorderAnimation = new BlinkingAnimation(this.OrderStatusBorder);
            _orderStatusBorderAnimation.BlinkOnDurationMS = PrintTowerConfig.Instance.BorderAlertAnimationBlinkOnDurationMS;
            _orderStatusBorderAnimation.BlinkOffDurationMS = PrintTowerConfig.Instance.BorderAlertAnimationBlinkOffDurationMS;

            _orderStatusGridAnimation = new BlinkingAnimation(this.OrderStatusGrid);
            _orderStatusGridAnimation.BlinkOnDurationMS = PrintTowerConfig.Instance.MessageAlertAnimationBlinkOnDurationMS;
            _orderStatusGridAnimation.BlinkOffDurationMS = PrintTowerConfig.Instance.MessageAlertAnimationBlinkOffDurationMS;
        }
        #endregion

        #region Animation Properties

        BlinkingAnimation _orderStatusBorderAnimation;
        BlinkingAnimation _orderStatusGridAnimation;

        /// <summary>
        /// Defaults to false. Switching it on applies the blinker for the current alert state, and
        /// switching it off stops both blinkers.
        /// </summary>
        public bool AnimationEnabled
        {
            get { return (bool)GetValue(AnimationEnabledProperty); }
            set { SetValue(AnimationEnabledProperty, value); }
        }

        public static readonly DependencyProperty AnimationEnabledProperty =
            DependencyProperty.Register("AnimationEnabled", typeof(bool),
              typeof(AssemblyOrderControl), new PropertyMetadata(false, AnimationEnabledChanged));

        private static void AnimationEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AssemblyOrderControl orderCtrl = d as AssemblyOrderControl;
            if (orderCtrl != null)
            {
                if (orderCtrl.AnimationEnabled)
                {
                    orderCtrl.RefreshAnimations();
                }
                else
                {
                    orderCtrl.StopAnimations();
                }
            }
        }

        /// <summary>
        /// Picks one blinker from the DataContext's alert state and stops the other, so only one
        /// runs at a time. It returns early without an ActiveOrderViewModel, and alert states other
        /// than the three checked leave both blinkers as they were.
        /// </summary>
        private void RefreshAnimations()
        {
            ActiveOrderViewModel viewModel = this.DataContext as ActiveOrderViewModel;
            if (viewModel == null)
            {
                return;
            }
            if (viewModel.AlertState == OrderAlertState.NeedsAttention)
            {
                _orderStatusGridAnimation.StopAnimation();
                _orderStatusBorderAnimation.StartAnimation();
            }
            else if (viewModel.AlertState == OrderAlertState.NeedsImmediateAttention ||
                viewModel.AlertState == OrderAlertState.Error)
            {
                _orderStatusBorderAnimation.StopAnimation();
                _orderStatusGridAnimation.StartAnimation();
            }
        }

        private void StopAnimations()
        {
            _orderStatusGridAnimation.StopAnimation();
            _orderStatusBorderAnimation.StopAnimation();
        }
        #endregion
        #region Add Animation

        /// <summary>
        /// Base height in pixels and base duration in milliseconds; the add, remove and resize
        /// durations scale by how many multiples of 215 px are travelled.
        /// </summary>
        private const double MIN_CONTROL_HEIGHT = 215;
        private const double ANIMATION_TIME = 1000;
        /// <summary>
        /// Last height above the minimum recorded by MainGrid_SizeChanged, used as the starting
        /// point for the next resize animation.
        /// </summary>
        private double _currentControlSize = MIN_CONTROL_HEIGHT;
        private const EasingMode EASE_MODE = EasingMode.EaseInOut;
        private DoubleAnimation _heightAnimation = new DoubleAnimation();
        private DoubleAnimation _opacityAnimation = new DoubleAnimation();
        /// <summary>
        /// Set while the add or resize animation runs, so MainGrid_SizeChanged does not start a
        /// competing resize.
        /// </summary>
        private bool _animationInProgress = false;

        /// <summary>
        /// Expects DataContext to already be an ActiveOrderViewModel when the control loads.
        /// </summary>
        private void _assemblyOrderControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as ActiveOrderViewModel).OrderRemoved += OrderModel_OrderRemoved;
            AnimateAdd();
        }

        private void AnimateAdd()
        {
            _animationInProgress = true;
            // Binding Height to ActiveOrderHeight lets the dependency-property animation drive the
            // real height.
            Binding heightBinding = new Binding() { Source = this, Path = new PropertyPath("ActiveOrderHeight") };
            _assemblyOrderControl.SetBinding(HeightProperty, heightBinding);
            // Dropped to 0 so the height can start from nothing; the completion handler restores
            // it to 215.
            _assemblyOrderControl.MinHeight = 0;
            _heightAnimation.From = 0;
            _heightAnimation.To = _assemblyOrderControl.ActualHeight;
            _opacityAnimation.From = 0;
            _opacityAnimation.To = 1;
            // Adds time for a taller control. With _currentControlSize at 430, the difference is
            // 215, which adds 1000 ms for 2000 ms in all; at 215 the duration stays 1000 ms.
            double heightDiff = Math.Abs(_currentControlSize - MIN_CONTROL_HEIGHT);
            double animationDtn = ANIMATION_TIME;
            if (heightDiff > 0)
            {
                animationDtn += (heightDiff / MIN_CONTROL_HEIGHT) * ANIMATION_TIME;
            }
            _opacityAnimation.Duration = TimeSpan.FromMilliseconds(animationDtn);
            _heightAnimation.Duration = TimeSpan.FromMilliseconds(animationDtn);
            _heightAnimation.EasingFunction = new CircleEase() { EasingMode = EASE_MODE };

            // Declared before assignment so the handler can unsubscribe itself; the animation
            // object is reused, so a leftover handler would also fire on later runs.
            EventHandler animateCompleteHandler = null;
            animateCompleteHandler = delegate (object sender, EventArgs args)
            {
                _heightAnimation.Completed -= animateCompleteHandler;
                _assemblyOrderControl.MinHeight = MIN_CONTROL_HEIGHT;
                _animationInProgress = false;
                // Clearing the binding hands Height back to layout.
                BindingOperations.ClearBinding(this, HeightProperty);
            };
            _heightAnimation.Completed += animateCompleteHandler;
            this.BeginAnimation(ActiveOrderHeightProperty, _heightAnimation);
            this.BeginAnimation(ActiveOrderOpacityProperty, _opacityAnimation);
        }
        #endregion

        #region Remove Animation

        private void OrderModel_OrderRemoved(ActiveOrderViewModel order)
        {
            if (order != null)
            {
                // The event may arrive off the UI thread; in that case the same method is queued
                // on the dispatcher and runs again there.
                if (this.Dispatcher.CheckAccess())
                {
                    StopAnimations();
                    // Unsubscribing here means later OrderRemoved events from this order no longer
                    // reach this control.
                    order.OrderRemoved -= OrderModel_OrderRemoved;
                    AnimateRemoval(order);
                }
                else
                {
                    this.Dispatcher.BeginInvoke(new Action(() => { OrderModel_OrderRemoved(order); }));
                }
            }

        }

        private void AnimateRemoval(ActiveOrderViewModel order)
        {
            _assemblyOrderControl.MinHeight = 0;
            Binding heightBinding = new Binding() { Source = this, Path = new PropertyPath("ActiveOrderHeight") };
            _assemblyOrderControl.SetBinding(HeightProperty, heightBinding);
            _heightAnimation.To = 0;
            _heightAnimation.From = _assemblyOrderControl.ActualHeight;
            _opacityAnimation.To = 0;
            _opacityAnimation.From = 1;
            double animationDtn = ANIMATION_TIME;
            // Controls up to 215 px collapse in 1000 ms; taller ones scale by height, so 430 px
            // takes 2000 ms.
            if (_assemblyOrderControl.ActualHeight > MIN_CONTROL_HEIGHT)
            {
                animationDtn = Math.Abs(_assemblyOrderControl.ActualHeight / MIN_CONTROL_HEIGHT) * ANIMATION_TIME;
            }
            _opacityAnimation.Duration = TimeSpan.FromMilliseconds(animationDtn);
            _heightAnimation.Duration = TimeSpan.FromMilliseconds(animationDtn);
            _heightAnimation.EasingFunction = new CircleEase() { EasingMode = EASE_MODE };

            EventHandler animateCompleteHandler = null;
            animateCompleteHandler = delegate (object sender, EventArgs args)
            {
                _heightAnimation.Completed -= animateCompleteHandler;
                BindingOperations.ClearBinding(this, HeightProperty);
                // The order is completed only after the collapse animation finishes.
                order.CompleteOrder();
            };
            _heightAnimation.Completed += animateCompleteHandler;
            this.BeginAnimation(ActiveOrderHeightProperty, _heightAnimation);
            this.BeginAnimation(ActiveOrderOpacityProperty, _opacityAnimation);
        }
        #endregion

        #region Resize Animation
        /// <summary>
        /// Animation target that Height is temporarily bound to; its default is 215.
        /// </summary>
        public double ActiveOrderHeight
        {
            get { return (double)GetValue(ActiveOrderHeightProperty); }
            set { SetValue(ActiveOrderHeightProperty, value); }
        }

        public static readonly DependencyProperty ActiveOrderHeightProperty =
            DependencyProperty.Register("ActiveOrderHeight", typeof(double), typeof(AssemblyOrderControl), new UIPropertyMetadata(MIN_CONTROL_HEIGHT));

        public double ActiveOrderOpacity
        {
            get { return (double)GetValue(ActiveOrderOpacityProperty); }
            set { SetValue(ActiveOrderOpacityProperty, value); }
        }

        /// <summary>
        /// Animated alongside the height, from 0 to 1 when the order is added and from 1 to 0 when
        /// it is removed.
        /// </summary>
        public static readonly DependencyProperty ActiveOrderOpacityProperty =
            DependencyProperty.Register("ActiveOrderOpacity", typeof(double), typeof(AssemblyOrderControl), new UIPropertyMetadata(1.0));
        // autogrow animation
        private void MainGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Animates only when the event's new height is at least 215, no add or resize
            // animation is running, and the control's height differs from the last recorded one.
            // Moving from 215 to 322.5 gives 107.5 / 215 × 1000 = 500 ms, which runs as 700 ms
            // with the 200 ms padding.
            if (e.NewSize.Height >= MIN_CONTROL_HEIGHT && !_animationInProgress && _assemblyOrderControl.ActualHeight != _currentControlSize)
            {
                double animationDuration = (Math.Abs(_assemblyOrderControl.ActualHeight - _currentControlSize) / MIN_CONTROL_HEIGHT) * ANIMATION_TIME;
                // Changes under about 2.15 px, which give 10 ms or less, are not animated.
                if (animationDuration > 10)
                {
                    _animationInProgress = true;
                    Binding heightBinding = new Binding() { Source = this, Path = new PropertyPath("ActiveOrderHeight") };
                    _assemblyOrderControl.SetBinding(HeightProperty, heightBinding);
                    _heightAnimation.From = _currentControlSize;
                    _heightAnimation.To = e.NewSize.Height;
                    _heightAnimation.Duration = TimeSpan.FromMilliseconds(animationDuration + 200);

                    EventHandler animateCompleteHandler = null;
                    animateCompleteHandler = delegate (object sender2, EventArgs args)
                    {
                        _heightAnimation.Completed -= animateCompleteHandler;
                        _animationInProgress = false;
                        BindingOperations.ClearBinding(this, HeightProperty);
                    };
                    _heightAnimation.Completed += animateCompleteHandler;
                    this.BeginAnimation(ActiveOrderHeightProperty, _heightAnimation);
                }

            }
            // Recorded even when no animation ran, but a height at or below 215 is never stored.
            if (_assemblyOrderControl.ActualHeight > MIN_CONTROL_HEIGHT)
            {
                _currentControlSize = _assemblyOrderControl.ActualHeight;
            }
        }

        #endregion
    }
}
