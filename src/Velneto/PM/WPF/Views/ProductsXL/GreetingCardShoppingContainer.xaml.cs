using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public partial class GreetingCardShoppingContainer : UserControl
    {
        #region Fields

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger = null;
        private FormGreetingCardShopping.IController _viewModel;

        #region Constants

        private const double FEATURED_STARTERS_WIDTH = 445;
        private const double STARTERS_WIDTH = 222;
        private const int FEATURED_STARTERS_VIEWABLE = 4;
        private const int STARTERS_VIEWABLE = 8;
        private const double ANIMATE_COEFFICIENT = 1.5;

        #endregion Constants

        #region Static

        // Once we have a reference to the featured & starters listbox
        // we keep it static since the view is recreated on every keyboard
        // close
        static ListBox _staticFeaturedListBox;
        static ListBox _staticStartersListBox;

        static ScrollViewer _featuredScrollViewer;
        static ScrollViewer _searchStarterScrollViewer;

        #endregion Static

        #region Storyboards

        /// <summary>
        /// The featured storyboard and animation is used to programmatically
        /// animate the horizontal offset of the featured scrollviewer
        /// </summary>
        private System.Windows.Media.Animation.Storyboard FeaturedStoryboard { get; set; }
        private System.Windows.Media.Animation.DoubleAnimation FeaturedAnimation { get; set; }

        /// <summary>
        /// The starters storyboard and animation is used to programmatically
        /// animate the horizontal offset of the starters scrollviewer
        /// </summary>
        private System.Windows.Media.Animation.Storyboard StartersStoryboard { get; set; }
        private System.Windows.Media.Animation.DoubleAnimation StartersAnimation { get; set; }

        #endregion Storyboards

        #region Inertia

        /// <summary>
        /// Stores the initial inertia velocity from the inertia started event
        /// </summary>
        public double InitialInertia { get; set; }

        /// <summary>
        /// Total variable used to detect if the touch has moved
        /// </summary>
        private double TotalMovement { get; set; }

        #endregion Inertia

        #endregion Fields

        #region Public Constructor

        public GreetingCardShoppingContainer()
        {
            InitializeComponent();

            _logger = new RetailPlatform.Logging.LoggingHelper("GreetingCardShoppingContainer");
            _viewModel = (FormGreetingCardShopping.IController)this.DataContext;
        }

        #endregion Public Constructor

        #region Keyboard

        public void KioskViewActivated()
        {
            ViewModel.FeaturedSearchStartersLoaded += new FeaturedSearchStartersLoadedHandler(OnFeaturedSearchStartersLoaded);
            ViewModel.SearchStartersLoaded += new SearchStartersChangedHandler(OnSearchStartersLoaded);

            _staticFeaturedListBox = _featuredListBox;
            _staticStartersListBox = _startersListBox;
        }

        public void KioskViewRemoved()
        {
            ViewModel.FeaturedSearchStartersLoaded -= new FeaturedSearchStartersLoadedHandler(OnFeaturedSearchStartersLoaded);
            ViewModel.SearchStartersLoaded -= new SearchStartersChangedHandler(OnSearchStartersLoaded);

            if (StartersStoryboard != null)
                StartersStoryboard.Completed -= new EventHandler(ScrollToNearestStartersChildOffset);

            if (FeaturedStoryboard != null)
                FeaturedStoryboard.Completed -= new EventHandler(ScrollToNearestFeaturedChildOffset);

            FeaturedStoryboard = null;
            FeaturedAnimation = null;
            StartersStoryboard = null;
            StartersAnimation = null;

            _staticFeaturedListBox = null;
            _staticStartersListBox = null;
            _featuredScrollViewer = null;
            _searchStarterScrollViewer = null;
        }

        #endregion Keyboard

        #region Properties

        public FormGreetingCardShopping.IController ViewModel
        {
            get
            {
                if (_viewModel == null)
                    _viewModel = (FormGreetingCardShopping.IController)this.DataContext;

                return _viewModel;
            }
        }

        private void OnFeaturedSearchStartersLoaded()
        {
            FeaturedScrollViewer.ScrollToHorizontalOffset(0);

            // first page, right page available
            if (_featuredPageLeft.IsEnabled)
                HidePageButton(_featuredPageLeft);

            if (_featuredListBox.Items.Count > FEATURED_STARTERS_VIEWABLE)
                ShowPageButton(_featuredPageRight);
            else
                if (_featuredPageRight.IsEnabled)
                    HidePageButton(_featuredPageRight);
        }

        #endregion Properties

        #region Featured

        /// <summary>
        /// Static property to retrieve the featured scrollviewer
        /// from the featured listbox
        /// </summary>
        public static ScrollViewer FeaturedScrollViewer
        {
            get
            {
                if (_featuredScrollViewer == null)
                    _featuredScrollViewer = Velneto.PM.GUIComponents.UIHelper.FindChild<ScrollViewer>(_staticFeaturedListBox, null);

                return _featuredScrollViewer;
            }
        }

        /// <summary>
        /// DependencyProperty binded to the featured storyboard 
        /// to programmatically animate the horizontal offset of
        /// the featured scrollviewer.
        /// </summary>
        public static readonly DependencyProperty FeaturedScrollViewerHorizontalOffsetProperty =
            DependencyProperty.Register("FeaturedScrollViewerHorizontalOffset",
            typeof(double),
            typeof(GreetingCardShoppingContainer),
            new PropertyMetadata(new PropertyChangedCallback(OnFeaturedScrollViewerHorizontalOffsetChanged)));

        public double FeaturedScrollViewerHorizontalOffset
        {
            get { return (double)GetValue(FeaturedScrollViewerHorizontalOffsetProperty); }
            set { SetValue(FeaturedScrollViewerHorizontalOffsetProperty, value); }
        }

        public static void OnFeaturedScrollViewerHorizontalOffsetChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (FeaturedScrollViewer != null)
            {
                double offset = (double)e.NewValue;
                FeaturedScrollViewer.ScrollToHorizontalOffset(offset);
            }
        }


        private void FeaturedPageLeft_Click(object sender, RoutedEventArgs e)
        {
            if (FeaturedScrollViewer != null)
            {
                double newOffsetX = FeaturedScrollViewer.HorizontalOffset
                    - FeaturedScrollViewer.ViewportWidth;
                double animationTime = 0;

                VisualStateManager.GoToState(_featuredPageLeft, "Ready", true);

                // reached beginning
                if (newOffsetX <= 0.0)
                {
                    newOffsetX = 0;
                    HidePageButton(_featuredPageLeft);
                }

                if (!_featuredPageRight.IsEnabled)
                    ShowPageButton(_featuredPageRight);


                animationTime = Math.Abs(newOffsetX - FeaturedScrollViewer.HorizontalOffset) / 1.75;

                AnimateFeaturedScrollViewer(newOffsetX, FeaturedScrollViewer.HorizontalOffset, animationTime);
            }
        }

        private void FeaturedPageRight_Click(object sender, RoutedEventArgs e)
        {
            if (FeaturedScrollViewer != null)
            {
                double newOffsetX = FeaturedScrollViewer.HorizontalOffset
                    + FeaturedScrollViewer.ViewportWidth;
                double maxOffsetX = FeaturedScrollViewer.ExtentWidth
                    - FeaturedScrollViewer.ViewportWidth;
                double animationTime = 0;

                VisualStateManager.GoToState(_featuredPageRight, "Ready", true);

                // reached end
                if (newOffsetX >= maxOffsetX)
                {
                    newOffsetX = maxOffsetX;
                    HidePageButton(_featuredPageRight);
                }

                if (!_featuredPageLeft.IsEnabled)
                    ShowPageButton(_featuredPageLeft);

                animationTime = Math.Abs(newOffsetX - FeaturedScrollViewer.HorizontalOffset) / 1.75;

                AnimateFeaturedScrollViewer(newOffsetX, FeaturedScrollViewer.HorizontalOffset, animationTime);
            }
        }

        /// <summary>
        /// Programmatically animates the featured scrollviewer to scroll into
        /// view the offset as detailed by parameters.
        /// </summary>
        /// <param name="offset">
        /// Offset to scroll to
        /// </param>
        /// <param name="currentOffset">
        /// Current offset for the animation from value
        /// </param>
        /// <param name="duration">
        /// Duration of the animation
        /// </param>
        private void AnimateFeaturedScrollViewer(double offset, double currentOffset,
            double duration)
        {
            if (FeaturedAnimation == null)
            {
                System.Windows.Media.Animation.DoubleAnimation animation
                    = new System.Windows.Media.Animation.DoubleAnimation();
                animation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
                animation.EasingFunction 
                    = new System.Windows.Media.Animation.QuinticEase()
                    { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };
                animation.Duration = TimeSpan.FromMilliseconds(duration);
                FeaturedAnimation = animation;

                System.Windows.Media.Animation.Storyboard storyboard
                    = new System.Windows.Media.Animation.Storyboard();
                storyboard.Children.Add(animation);
                System.Windows.Media.Animation.Storyboard.SetTarget(animation, this);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(animation,
                    new PropertyPath("FeaturedScrollViewerHorizontalOffset"));
                FeaturedStoryboard = storyboard;

                FeaturedStoryboard.Completed += new EventHandler(ScrollToNearestFeaturedChildOffset);
            }

            if (duration != FeaturedAnimation.Duration.TimeSpan.Milliseconds)
                FeaturedAnimation.Duration = TimeSpan.FromMilliseconds(duration);

            FeaturedAnimation.From = currentOffset;
            FeaturedAnimation.To = offset;
            FeaturedStoryboard.Begin();
        }

        /// <summary>
        /// Animates the featured scrollviewer to scroll
        /// into view the nearest child offset, so that a full scrollviewer
        /// child is always displayed. Called from the end of a manipulation
        /// inertia or scroll to page event.
        /// </summary>
        /// <param name="sender">Sender object of the event</param>
        /// <param name="e">Event for the invocation</param>
        public void ScrollToNearestFeaturedChildOffset(object sender, EventArgs e)
        {
            if (FeaturedScrollViewer != null)
            {
                double nearestOffset = GetNearestChildOffset(FeaturedScrollViewer, FEATURED_STARTERS_WIDTH, 
                    _featuredListBox.Items.Count);
                double difference = 
                    Math.Abs(nearestOffset - FeaturedScrollViewer.HorizontalOffset);

                // more than 2 points differenc, then animate
                if (difference > 2)
                {
                    double animationTime = Math.Abs(nearestOffset -
                        FeaturedScrollViewer.HorizontalOffset) * 3;
                    AnimateFeaturedScrollViewer(nearestOffset, FeaturedScrollViewer.HorizontalOffset, animationTime);
                }

                // enable / disable paging buttons as needed
                if (nearestOffset > 0 && !_featuredPageLeft.IsEnabled)
                    ShowPageButton(_featuredPageLeft);
                else if(nearestOffset == 0 && _featuredPageLeft.IsEnabled)
                    HidePageButton(_featuredPageLeft);

                if (_featuredPageRight.IsEnabled && (nearestOffset + FeaturedScrollViewer.ViewportWidth >=
                    FeaturedScrollViewer.ExtentWidth))
                    HidePageButton(_featuredPageRight);
                else if (!_featuredPageRight.IsEnabled && (nearestOffset + FeaturedScrollViewer.ViewportWidth <
                    FeaturedScrollViewer.ExtentWidth))
                    ShowPageButton(_featuredPageRight);
            }
        }

        /// <summary>
        /// Manipulation starts on the featured listbox. The manipulation container
        /// is the featuredscrollviewer.. Lets us have our listbox react to manipulation
        /// events.
        /// </summary>
        private void _featuredStarterButton_ManipulationStarting(object sender,
            ManipulationStartingEventArgs e)
        {
            TotalMovement = 0;
            e.ManipulationContainer = FeaturedScrollViewer;
            e.Mode = System.Windows.Input.ManipulationModes.Translate;
            e.Handled = true;
        }

        private void _featuredStarterButton_ManipulationInertiaStarting(object sender,
            ManipulationInertiaStartingEventArgs e)
        {
            InitialInertia = e.InitialVelocities.LinearVelocity.X;
            FeaturedScrollWithInertia(e.ManipulationOrigin.X, e.InitialVelocities.LinearVelocity.X);
            e.Handled = true;
        }

        #region Custom Inertia

        /// <summary>
        /// Scorlls with inertia managed manually as opposed to letting
        /// the WPF library do inertia scrolling.. Much more control over
        ///  the horizontal offset and snap to nearest child offset
        /// </summary>
        public void FeaturedScrollWithInertia(double Xorigin, double initialVelocity)
        {
            // inertia ended, snap to nearest child
            if (Math.Abs(initialVelocity) < 0.1)
            {
                ScrollToNearestFeaturedChildOffset(null, null);
                return;
            }

            if (FeaturedScrollViewer != null)
            {
                double distance;
                double newXOffset;

                distance = FEATURED_STARTERS_WIDTH * (initialVelocity) * 1.75;
                newXOffset = FeaturedScrollViewer.HorizontalOffset - distance;

                if (newXOffset <= 0.0)
                    newXOffset = 0;
                else if (newXOffset >= FeaturedScrollViewer.ExtentWidth - FeaturedScrollViewer.ViewportWidth)
                    newXOffset = FeaturedScrollViewer.ExtentWidth - FeaturedScrollViewer.ViewportWidth;

                // avoid teeny tiny scrolling
                if (Math.Abs(FeaturedScrollViewer.HorizontalOffset - newXOffset) < 5)
                    ScrollToNearestFeaturedChildOffset(null, null);
                else
                {
                    double animDistance = Math.Abs(newXOffset - FeaturedScrollViewer.HorizontalOffset)
                        * ANIMATE_COEFFICIENT;
                    AnimateFeaturedScrollViewer(newXOffset, FeaturedScrollViewer.HorizontalOffset,
                        animDistance);
                }

                // Enable disable paging buttons as needed
                if (newXOffset > 0 && !_featuredPageLeft.IsEnabled)
                    ShowPageButton(_featuredPageLeft);
                else if (newXOffset == 0 && _featuredPageLeft.IsEnabled)
                    HidePageButton(_featuredPageLeft);

                if (_featuredPageRight.IsEnabled && (newXOffset + FeaturedScrollViewer.ViewportWidth >=
                    FeaturedScrollViewer.ExtentWidth))
                    HidePageButton(_featuredPageRight);
                else if (!_featuredPageRight.IsEnabled && (newXOffset + FeaturedScrollViewer.ViewportWidth <
                    FeaturedScrollViewer.ExtentWidth))
                    ShowPageButton(_featuredPageRight);
            }
        }

        #endregion Custom Inertia

        /// <summary>
        /// Manipulation completed event occurs, if inertia, we scroll to the nearest child.
        /// if no inertia, will treat a simple tap as a selection
        /// </summary>
        /// <param name="sender">Sender object of the event</param>
        /// <param name="e">Manipulation event object</param>
        private void _featuredStarterButton_ManipulationCompleted(object sender,
            ManipulationCompletedEventArgs e)
        {
            if (FeaturedScrollViewer != null)
            {
                double nearestOffset = GetNearestChildOffset(FeaturedScrollViewer, FEATURED_STARTERS_WIDTH,
                    _featuredListBox.Items.Count);

                if (Math.Abs(InitialInertia) < 0.2)
                {
                    // if touch has moved very little register selection
                    if (Math.Abs(TotalMovement) < 50)
                    {
                        Button button = sender as Button;
                        FeaturedSearchStarterViewModel model =
                            button.CommandParameter as FeaturedSearchStarterViewModel;
                        model.SelectCommand.Execute(model);
                    }
                    else
                    {
                        double animationTime =
                            Math.Abs(nearestOffset - FeaturedScrollViewer.HorizontalOffset) * 3;
                        AnimateFeaturedScrollViewer(nearestOffset, FeaturedScrollViewer.HorizontalOffset, animationTime);
                    }
                }
            }
        }

        private void _featuredStarterButton_ManipulationDelta(object sender,
            ManipulationDeltaEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);

            FeaturedScrollByDelta(e.DeltaManipulation.Translation.X);
            TotalMovement +=
                Math.Sqrt(Math.Abs(e.DeltaManipulation.Translation.X) * Math.Abs(e.DeltaManipulation.Translation.X)
                + Math.Abs(e.DeltaManipulation.Translation.Y) * Math.Abs(e.DeltaManipulation.Translation.Y));
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls by the delta of manipulation.
        /// </summary>
        /// <param name="delta">Delta horizontal translation of manipulation</param>
        private void FeaturedScrollByDelta(double delta)
        {
            if (FeaturedScrollViewer != null)
            {
                double newOffsetX = FeaturedScrollViewer.HorizontalOffset - delta;
                AnimateFeaturedScrollViewer(newOffsetX, FeaturedScrollViewer.HorizontalOffset, 0);
            }
        }

        #endregion Featured

        #region Starters

        /// <summary>
        /// Static property to retrieve the starters scrollviewer
        /// from the starters listbox
        /// </summary>
        public static ScrollViewer StartersScrollViewer
        {
            get
            {
                if (_searchStarterScrollViewer == null)
                    _searchStarterScrollViewer = Velneto.PM.GUIComponents.UIHelper.FindChild<ScrollViewer>(_staticStartersListBox, null);

                return _searchStarterScrollViewer;
            }
        }

        /// <summary>
        /// DependencyProperty binded to the starters storyboard 
        /// to programmatically animate the horizontal offset of
        /// the starters scrollviewer.
        /// </summary>
        public static readonly DependencyProperty StartersScrollViewerHorizontalOffsetProperty =
            DependencyProperty.Register("StartersScrollViewerHorizontalOffset",
            typeof(double),
            typeof(GreetingCardShoppingContainer),
            new PropertyMetadata(new PropertyChangedCallback(OnStarterScrollViewerHorizontalOffsetChanged)));

        public double StartersScrollViewerHorizontalOffset
        {
            get { return (double)GetValue(StartersScrollViewerHorizontalOffsetProperty); }
            set { SetValue(StartersScrollViewerHorizontalOffsetProperty, value); }
        }

        public static void OnStarterScrollViewerHorizontalOffsetChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (StartersScrollViewer != null)
            {
                double offset = (double)e.NewValue;
                StartersScrollViewer.ScrollToHorizontalOffset(offset);
            }
        }

        private void StartersPageLeft_Click(object sender, RoutedEventArgs e)
        {
            if (StartersScrollViewer != null)
            {
                double newOffsetX = StartersScrollViewer.HorizontalOffset
                    - StartersScrollViewer.ViewportWidth;
                double animationTime = 0;

                VisualStateManager.GoToState(_startersPageLeft, "Ready", true);

                // reached beginning
                if (newOffsetX <= 0.0)
                {
                    newOffsetX = 0;
                    HidePageButton(_startersPageLeft);
                }

                if (!_startersPageRight.IsEnabled)
                    ShowPageButton(_startersPageRight);


                animationTime = Math.Abs(newOffsetX - StartersScrollViewer.HorizontalOffset) / 1.75;

                AnimateStartersScrollViewer(newOffsetX, StartersScrollViewer.HorizontalOffset, animationTime);
            }
        }

        private void StartersPageRight_Click(object sender, RoutedEventArgs e)
        {
            if (StartersScrollViewer != null)
            {
                double newOffsetX = StartersScrollViewer.HorizontalOffset
                    + StartersScrollViewer.ViewportWidth;
                double maxOffsetX = StartersScrollViewer.ExtentWidth
                    - StartersScrollViewer.ViewportWidth;
                double animationTime = 0;

                VisualStateManager.GoToState(_startersPageRight, "Ready", true);

                // reached end
                if (newOffsetX >= maxOffsetX)
                {
                    newOffsetX = maxOffsetX;
                    HidePageButton(_startersPageRight);
                }

                if (!_startersPageLeft.IsEnabled)
                    ShowPageButton(_startersPageLeft);

                animationTime = Math.Abs(newOffsetX - StartersScrollViewer.HorizontalOffset) / 1.75;

                AnimateStartersScrollViewer(newOffsetX, StartersScrollViewer.HorizontalOffset, animationTime);
            }
        }

        /// <summary>
        /// Programmatically animates the starters scrollviewer to scroll into
        /// view the offset as detailed by parameters.
        /// </summary>
        /// <param name="offset">
        /// Offset to scroll to
        /// </param>
        /// <param name="currentOffset">
        /// Current offset for the animation from value
        /// </param>
        /// <param name="duration">
        /// Duration of the animation
        /// </param>
        private void AnimateStartersScrollViewer(double offset, double currentOffset,
            double duration)
        {
            if (StartersAnimation == null)
            {
                System.Windows.Media.Animation.DoubleAnimation animation
                    = new System.Windows.Media.Animation.DoubleAnimation();
                animation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
                animation.EasingFunction 
                    = new System.Windows.Media.Animation.QuinticEase()
                    {EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut};
                animation.Duration = TimeSpan.FromMilliseconds(duration);
                StartersAnimation = animation;

                System.Windows.Media.Animation.Storyboard storyboard
                    = new System.Windows.Media.Animation.Storyboard();
                storyboard.Children.Add(animation);
                System.Windows.Media.Animation.Storyboard.SetTarget(animation, this);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(animation,
                    new PropertyPath("StartersScrollViewerHorizontalOffset"));
                StartersStoryboard = storyboard;

                StartersStoryboard.Completed += new EventHandler(ScrollToNearestStartersChildOffset);
            }

            if (duration != StartersAnimation.Duration.TimeSpan.Milliseconds)
                StartersAnimation.Duration = TimeSpan.FromMilliseconds(duration);

            StartersAnimation.From = currentOffset;
            StartersAnimation.To = offset;
            StartersStoryboard.Begin();
        }

        /// <summary>
        /// Animates the starters scrollviewer to scroll
        /// into view the nearest child offset, so that a full scrollviewer
        /// child is always displayed. Called from the end of a manipulation
        /// inertia or scroll to page event.
        /// </summary>
        /// <param name="sender">Sender object of the event</param>
        /// <param name="e">Event for the invocation</param>
        public void ScrollToNearestStartersChildOffset(object sender, EventArgs e)
        {
            if (StartersScrollViewer != null)
            {
                double nearestOffset = GetNearestChildOffset(StartersScrollViewer, STARTERS_WIDTH,
                    _startersListBox.Items.Count);
                double difference =
                    Math.Abs(nearestOffset - StartersScrollViewer.HorizontalOffset);

                // more than 2 points differenc, then animate
                if (difference > 2)
                {
                    double animationTime = Math.Abs(nearestOffset - 
                        StartersScrollViewer.HorizontalOffset) * 3;
                    AnimateStartersScrollViewer(nearestOffset, StartersScrollViewer.HorizontalOffset,
                        animationTime);
                }

                // enable / disable paging buttons as needed
                if (nearestOffset > 0 && !_startersPageLeft.IsEnabled)
                    ShowPageButton(_startersPageLeft);
                else if (nearestOffset == 0 && _startersPageLeft.IsEnabled)
                    HidePageButton(_startersPageLeft);

                if (_startersPageRight.IsEnabled && (nearestOffset + StartersScrollViewer.ViewportWidth >=
                    StartersScrollViewer.ExtentWidth))
                    HidePageButton(_startersPageRight);
                else if (!_startersPageRight.IsEnabled && (nearestOffset + StartersScrollViewer.ViewportWidth <
                    StartersScrollViewer.ExtentWidth))
                    ShowPageButton(_startersPageRight);
            }
        }

        #region Inertia and Manipulation

        #region Custom Inertia

        private void _searchStarterButton_ManipulationInertiaStarting(object sender,
            ManipulationInertiaStartingEventArgs e)
        {
            InitialInertia = e.InitialVelocities.LinearVelocity.X;
            StartersScrollWithInertia(e.ManipulationOrigin.X, e.InitialVelocities.LinearVelocity.X);
            e.Handled = true;
        }

        /// <summary>
        /// Scorlls with inertia managed manually as opposed to letting
        /// the WPF library do inertia scrolling.. Much more control over
        ///  the horizontal offset and snap to nearest child offset
        /// </summary>
        public void StartersScrollWithInertia(double Xorigin, double initialVelocity)
        {
            // inertia ended, snap to nearest child
            if (Math.Abs(initialVelocity) < 0.1)
            {
                ScrollToNearestStartersChildOffset(null, null);
                return;
            }

            if (StartersScrollViewer != null)
            {
                double distance;
                double newXOffset;

                distance = STARTERS_WIDTH * (initialVelocity) * 2.75;
                newXOffset = StartersScrollViewer.HorizontalOffset - distance;

                if (newXOffset <= 0.0)
                    newXOffset = 0;
                else if (newXOffset >= StartersScrollViewer.ExtentWidth - StartersScrollViewer.ViewportWidth)
                    newXOffset = StartersScrollViewer.ExtentWidth - StartersScrollViewer.ViewportWidth;

                // avoid teeny tiny scrolling
                if (Math.Abs(StartersScrollViewer.HorizontalOffset - newXOffset) < 5)
                    ScrollToNearestStartersChildOffset(null, null);
                else
                {
                    double animDistance = Math.Abs(newXOffset - StartersScrollViewer.HorizontalOffset)
                        * ANIMATE_COEFFICIENT;
                    AnimateStartersScrollViewer(newXOffset, StartersScrollViewer.HorizontalOffset,
                        animDistance);
                }

                // Enable disable paging buttons as needed
                if (newXOffset > 0 && !_startersPageLeft.IsEnabled)
                    ShowPageButton(_startersPageLeft);
                else if (newXOffset == 0 && _startersPageLeft.IsEnabled)
                    HidePageButton(_startersPageLeft);

                if (_startersPageRight.IsEnabled && (newXOffset + StartersScrollViewer.ViewportWidth >=
                    StartersScrollViewer.ExtentWidth))
                    HidePageButton(_startersPageRight);
                else if (!_startersPageRight.IsEnabled && (newXOffset + StartersScrollViewer.ViewportWidth <
                    StartersScrollViewer.ExtentWidth))
                    ShowPageButton(_startersPageRight);
            }
        }

        #endregion Custom Inertia

        /// <summary>
        /// Manipulation starts on the starters listbox. The manipulation container
        /// is the starters scrollviewer. Lets us have our listbox react to manipulation
        /// events.
        /// </summary>
        private void _searchStarterButton_ManipulationStarting(object sender,
            ManipulationStartingEventArgs e)
        {
            TotalMovement = 0;
            e.ManipulationContainer = StartersScrollViewer;
            e.Mode = System.Windows.Input.ManipulationModes.Translate;
            e.Handled = true;
        }
        
        /// <summary>
        /// Manipulation completed event occurs, if inertia, we scroll to the nearest child.
        /// if no inertia, will treat a simple tap as a selection
        /// </summary>
        /// <param name="sender">Sender object of the event</param>
        /// <param name="e">Manipulation event object</param>
        private void _searchStarterButton_ManipulationCompleted(object sender,
            ManipulationCompletedEventArgs e)
        {
            if (StartersScrollViewer != null)
            {
                double nearestOffset = GetNearestChildOffset(StartersScrollViewer, STARTERS_WIDTH,
                    _startersListBox.Items.Count);

                if (Math.Abs(InitialInertia) < 0.2)
                {
                    // if touch has moved very little register selection
                    if (Math.Abs(TotalMovement) < 50)
                    {
                        Button button = sender as Button;
                        SearchStarterViewModel model =
                            button.CommandParameter as SearchStarterViewModel;
                        model.SelectCommand.Execute(model);
                    }
                    else
                    {
                        double animationTime =
                            Math.Abs(nearestOffset - StartersScrollViewer.HorizontalOffset) * 3;
                        AnimateStartersScrollViewer(nearestOffset, StartersScrollViewer.HorizontalOffset, 
                            animationTime);
                    }
                }
            }
        }

        private void _searchStarterButton_ManipulationDelta(object sender,
            ManipulationDeltaEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);

            StartersScrollByDelta(e.DeltaManipulation.Translation.X);
            TotalMovement +=
                Math.Sqrt(Math.Abs(e.DeltaManipulation.Translation.X) * Math.Abs(e.DeltaManipulation.Translation.X)
                + Math.Abs(e.DeltaManipulation.Translation.Y) * Math.Abs(e.DeltaManipulation.Translation.Y));
            e.Handled = true;
        }

        /// <summary>
        /// Scrolls by the delta of manipulation.
        /// </summary>
        /// <param name="delta">Delta horizontal translation of manipulation</param>
        private void StartersScrollByDelta(double delta)
        {
            if (StartersScrollViewer != null)
            {
                double newOffsetX = StartersScrollViewer.HorizontalOffset - delta;
                AnimateStartersScrollViewer(newOffsetX, StartersScrollViewer.HorizontalOffset, 0);
            }
        }

        #endregion Inertia and Manipulation

        #endregion Starters

        #region Helper Methods

        private void HidePageButton(Button button)
        {
            VisualStateManager.GoToState(button, "Hide", true);
            button.IsEnabled = false;
        }

        private void ShowPageButton(Button button)
        {
            VisualStateManager.GoToState(button, "Show", true);
            button.IsEnabled = true;
        }

        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            if (FeaturedScrollViewer != null && StartersScrollViewer != null)
            {
                // because of inertia bug..
                FeaturedScrollViewer.ScrollToHorizontalOffset(0);
                StartersScrollViewer.ScrollToHorizontalOffset(0);

                // first page, right page available
                if (_featuredPageLeft.IsEnabled)
                    HidePageButton(_featuredPageLeft);
                if (_startersPageLeft.IsEnabled)
                    HidePageButton(_startersPageLeft);

                if (_featuredListBox.Items.Count > FEATURED_STARTERS_VIEWABLE)
                    ShowPageButton(_featuredPageRight);
                else if (_featuredPageRight.IsEnabled)
                    HidePageButton(_featuredPageRight);

                if (_startersListBox.Items.Count > STARTERS_VIEWABLE)
                    ShowPageButton(_startersPageRight);
                else if (_startersPageRight.IsEnabled)
                    HidePageButton(_startersPageRight);
            }   
        }

        private void OnSearchStartersLoaded()
        {
            // because of inertia bug
            StartersScrollViewer.ScrollToHorizontalOffset(0);

            // first page, right page available
            if (_startersPageLeft.IsEnabled)
                HidePageButton(_startersPageLeft);

            if (_startersListBox.Items.Count > STARTERS_VIEWABLE)
                ShowPageButton(_startersPageRight);
            else
                if (_startersPageRight.IsEnabled)
                    HidePageButton(_startersPageRight);
        }

        private void _searchStarter_PreviewStylusButtonDown(object sender,
            StylusButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Select", true);
        }

        private void _searchStarter_PreviewStylusButtonUp(object sender,
            StylusButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }

        private void _searchStarter_StylusLeave(object sender, StylusEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }


        private void _searchStarter_MouseDown(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Select", true);
        }

        private void _searchStarter_MouseUp(object sender, MouseButtonEventArgs e)
        {
            VisualStateManager.GoToState(sender as Button, "Deselect", true);
        }

        /// <summary>
        /// Returns the nearest offset for the supplied scrollviewer, first
        /// determines the index of the item that the value + half of childWidth
        /// corresponds to. Then derives the offset value for that index. Some 
        /// bounding is done to keep an absolute scroll.
        /// </summary>
        /// <param name="sv">Scrollviewer</param>
        /// <param name="childWidth">Child width of the items</param>
        /// <param name="itemCount">The total number of children in the scrollviewer</param>
        public double GetNearestChildOffset(ScrollViewer sv, double childWidth, int itemCount)
        {
            double newOffset = 0;

            if (sv != null)
            {
                double center = sv.HorizontalOffset / childWidth;
                double newValue = Math.Round(center);

                double childrenInView = sv.ViewportWidth / childWidth;
                double maxOffset = Math.Max(0, itemCount - childrenInView);

                // newvalue cannot be less than 0 or more than maxOffset
                newValue = Math.Max(0, newValue);
                newValue = Math.Min(newValue, maxOffset);

                newOffset = newValue * childWidth;
            }

            return newOffset;
        }

        #endregion Helper Methods

        private void _listBox_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
        {
            // A "buzz" sound is generated by WPF if the user attempts to move past the end
            // of the listbox. Programatically handling the events and setting Handled causes
            // the sound to be silenced
            e.Handled = true;
        }
    }
}
