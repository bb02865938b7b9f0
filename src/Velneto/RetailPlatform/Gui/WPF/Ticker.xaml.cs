/*
 * Scrolls a horizontal ticker of Items, each shown through TickerItemTemplate, when the rendered
 * items are wider than the control. Each snapshot of Items becomes a horizontal StackPanel added
 * to stacker, where child 0 is the set in view and child 1 the incoming copy. A cycle slides child
 * 0 left until its end meets the right edge, appends a fresh snapshot just past that edge, slides
 * both left until the new set reaches 0, drops the old set, and repeats while the set is still too
 * wide. Steps are queued on the dispatcher at ContextIdle so they read widths after earlier queued
 * steps have run.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media; 
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public partial class Ticker
    {
        #region Dependency properties

        public static readonly DependencyProperty TickerItemTemplateProperty =
            DependencyProperty.Register("TickerItemTemplate", typeof(DataTemplate), typeof(Ticker), new PropertyMetadata(null));

        public DataTemplate TickerItemTemplate
        {
            get { return (DataTemplate)GetValue(TickerItemTemplateProperty); }
            set { SetValue(TickerItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(ObservableCollection<object>), typeof(Ticker), new PropertyMetadata(null, ItemsChanged));

        public ObservableCollection<object> Items
        {
            get { return (ObservableCollection<object>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, so
        /// edits to a replaced collection stop reaching this ticker.
        /// </summary>
        private static void ItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ticker = d as Ticker;

            if (ticker != null)
            {
                if (e.OldValue != null)
                {
                    ((ObservableCollection<object>)e.OldValue).CollectionChanged -= ticker.Items_CollectionChanged;
                }
                ticker.Items.CollectionChanged += ticker.Items_CollectionChanged;
            }
        }

        /// <summary>
        /// Speed in WPF units per second, used by CalculateDuration; the default is 100.
        /// </summary>
        public static readonly DependencyProperty TickerSpeedProperty =
            DependencyProperty.Register("TickerSpeed", typeof(double), typeof(Ticker), new PropertyMetadata(100.0));

        public double TickerSpeed
        {
            get { return (double)GetValue(TickerSpeedProperty); }
            set { SetValue(TickerSpeedProperty, value); }
        }
        #endregion

        #region Public Methods and Operators

        public Ticker()
        {
            this.InitializeComponent();
            // Assigning Items here runs ItemsChanged, which already subscribes to the new
            // collection.
            this.Items = new ObservableCollection<object>();
            this.Loaded += this.Ticker_Loaded;
            this.Unloaded += this.Ticker_Unloaded;
        }

        private void Ticker_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Items != null)
            {
                // Removing the handler before adding it leaves exactly one subscription, whether
                // or not one was already present.
                this.Items.CollectionChanged -= this.Items_CollectionChanged;
                this.Items.CollectionChanged += this.Items_CollectionChanged;
            }

            this.AppendCurrentList();
            this.BeginScrollingIfNecessary();
        }

        private void Ticker_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.Items != null)
            {
                this.Items.CollectionChanged -= this.Items_CollectionChanged;
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes made during a cycle are not applied at once; the next AppendCurrentList
            // snapshots Items, so they appear with the following set.
            if (!this.Scrolling)
            {
                this.ReplaceFirstSet();
            }
        }

        #endregion

        #region Methods

        private void ScrollToBeginningOfSecondSet_Completed(object sender, EventArgs e)
        {
            this.Scrolling = false;
            // The old first set has scrolled fully off, so removing it makes the incoming set
            // child 0.
            this.stacker.Children.RemoveAt(0);

            // When the set now in view fits, it is rebuilt from Items, which also picks up changes
            // that arrived mid-cycle.
            if (((FrameworkElement)this.stacker.Children[0]).ActualWidth > this.ActualWidth)
            {
                // if there's another items set to show, show it
                this.ScrollToEndOfFirstSet();
            }
            else
            {
                // if not, loop current items set
                this.ReplaceFirstSet();
            }
        }

        private void ScrollToEndOfFirstSet_Completed(object sender, EventArgs e)
        {
            this.AppendCurrentList();
            this.ScrollToBeginningOfSecondSet();
        }

        /// <summary>
        /// True from the start of the first-set scroll until the second-set scroll completes,
        /// during which collection changes are not applied.
        /// </summary>
        private bool Scrolling { get; set; }

        private void BeginScrollingIfNecessary()
        {
            // This is queued at ContextIdle after AppendCurrentList's sizing step, which was
            // queued earlier at the same priority, so that step runs first.
            this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    if (((FrameworkElement)this.stacker.Children[0]).ActualWidth > this.ActualWidth)
                    {
                        this.ScrollToEndOfFirstSet();   
                    }
                }),
                DispatcherPriority.ContextIdle);
        }

        private void AppendCurrentList()
        {
            // create a stackpanel to contain the current items
            var sp = new StackPanel();
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            sp.RenderTransform = new TranslateTransform();
            // The panel stays collapsed until the queued step has set its width and starting
            // offset.
            sp.Visibility = Visibility.Collapsed;

            // create a control for each item
            var array = Items.ToArray();
            foreach (var item in array)
            {
                var ctl = new ContentControl();
                ctl.ContentTemplate = this.TickerItemTemplate;
                ctl.Content = item;
                sp.Children.Add(ctl);
            }

            // prepare the control container for animations
            this.stacker.Children.Add(sp);

            // set the dimensions and make visible
            this.Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        double totalWidth = 0;
                        foreach (FrameworkElement child in sp.Children)
                        {
                            totalWidth += child.ActualWidth;
                        }
                        // Fixes the panel's width to the sum of its item widths; the scroll steps
                        // measure distances from that width.
                        sp.Width = totalWidth;

                        // if we're appending a second set for a looping ticker, position it
                        // just beyond the edge of the viewing area 
                        if (this.stacker.Children.Count > 1)
                        {
                            ((TranslateTransform)sp.RenderTransform).X = this.ActualWidth;
                        }
                        sp.Visibility = Visibility.Visible;
                }),
                DispatcherPriority.ContextIdle);
        }

        private void ScrollToEndOfFirstSet()
        {
            this.Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        var storyboard = new Storyboard();
                        var animation = new DoubleAnimation();
                        animation.From = 0;
                        // The target is negative when the set is wider than the control. With a
                        // control 800 wide and a set 2000 wide, the set moves from 0 to -1200,
                        // which takes 12 seconds at speed 100.
                        animation.To = this.ActualWidth - ((FrameworkElement)this.stacker.Children[0]).ActualWidth;
                        animation.Duration = this.CalculateDuration(animation);
                        Storyboard.SetTargetProperty(animation, new PropertyPath("RenderTransform.X"));
                        Storyboard.SetTarget(animation, this.stacker.Children[0]);
                        storyboard.Children.Add(animation);
                        storyboard.Completed += this.ScrollToEndOfFirstSet_Completed;
                        storyboard.Begin();
                        // Set after Begin; the flag stays true through
                        // ScrollToBeginningOfSecondSet until its storyboard completes.
                        this.Scrolling = true;
                    }),
                DispatcherPriority.ContextIdle);
        }

        private void ScrollToBeginningOfSecondSet()
        {
            this.Dispatcher.BeginInvoke(new Action(
                () =>
                {
                    var storyboard = new Storyboard();

                    // scroll left to move off 1st set
                    var animation = new DoubleAnimation();
                    // Continuing the example, the first set moves from -1200 to -2000, fully off
                    // the left edge, while the second moves from 800 to 0. Both cover 800 units,
                    // so sharing one duration (8 seconds at speed 100) keeps them moving together.
                    animation.From = ((TranslateTransform)this.stacker.Children[0].RenderTransform).X;
                    animation.To = -((FrameworkElement)this.stacker.Children[0]).ActualWidth;
                    animation.Duration = this.CalculateDuration(animation);
                    Storyboard.SetTargetProperty(animation, new PropertyPath("RenderTransform.X"));
                    Storyboard.SetTarget(animation, this.stacker.Children[0]);
                    storyboard.Children.Add(animation);

                    // scroll into position
                    var animation2 = new DoubleAnimation();
                    animation2.From = ((TranslateTransform)this.stacker.Children[1].RenderTransform).X;
                    animation2.To = 0;
                    animation2.Duration = animation.Duration;
                    Storyboard.SetTargetProperty(animation2, new PropertyPath("RenderTransform.X"));
                    Storyboard.SetTarget(animation2, this.stacker.Children[1]);
                    storyboard.Children.Add(animation2);

                    storyboard.Completed += this.ScrollToBeginningOfSecondSet_Completed;
                    storyboard.Begin();
                }),
                DispatcherPriority.ContextIdle);
        }

        private Duration CalculateDuration(DoubleAnimation da)
        {
            double speed = TickerSpeed;
            // The duration is the distance divided by TickerSpeed, with a null From or To counted
            // as 0. A TickerSpeed of zero gives an infinite or NaN value, which
            // TimeSpan.FromSeconds rejects with an exception.
            var seconds = Math.Abs((da.From ?? 0) - (da.To ?? 0)) / speed;
            return new Duration(TimeSpan.FromSeconds(seconds)); 
        } 

        /// <summary>
        /// Rebuilds the set in view from the current Items and starts a cycle if the new set is too
        /// wide. It runs on collection changes while idle and when a set in view fits the control.
        /// </summary>
        private void ReplaceFirstSet()
        {
            if (this.stacker.Children.Count > 0)
            {
                this.stacker.Children.RemoveAt(0);
            }
            this.AppendCurrentList();
            this.BeginScrollingIfNecessary();
        }
        #endregion
    }
}
