/*
 * A collapsible WPF section: a header button toggles whether a hosted element is shown, and each
 * change of the stored expansion value is animated and reported through bubbling routed events.
 * Button clicks, direct writes and the button's optional two-way Selected binding all go through
 * IsContentExpanded, whose change callback runs one storyboard builder and then raises the change
 * event. The builder scales both the container's layout transform and the content's render
 * transform, fades the content and swaps the arrow geometry. An always-expanded flag overrides the
 * stored expansion value wherever the CLR getter is read.
 */
namespace Velneto.PM.GUIComponents {
    
    
    /// <summary>
    /// ExpandableItem
    /// </summary>
    [global::System.Windows.Markup.ContentProperty("ExpandableContent")]
    public partial class ExpandableItem : System.Windows.Controls.UserControl {

        /// <summary>
        /// Holds a string, not a Brush; the default is a key-style name like those assigned to the
        /// button's colours in SelectWhenExpandedChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MainBackgroundColorProperty = System.Windows.DependencyProperty.Register("MainBackgroundColor", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata("Common.White"));
        /// <summary>
        /// Its callback gives each newly assigned element a zero-height render scale and then
        /// re-runs the animation, so new content starts squashed and grows in only if the item is
        /// currently expanded.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ExpandableContentProperty = System.Windows.DependencyProperty.Register("ExpandableContent", typeof(System.Windows.FrameworkElement), typeof(ExpandableItem), new System.Windows.PropertyMetadata(null, new System.Windows.PropertyChangedCallback(ExpandableContentChanged)));
        /// <summary>
        /// Turning this on forces IsContentExpanded to true through its callback; turning it off
        /// leaves the stored expansion value as it is.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsContentAlwaysExpandedProperty = System.Windows.DependencyProperty.Register("IsContentAlwaysExpanded", typeof(bool), typeof(ExpandableItem), new System.Windows.PropertyMetadata(false, new System.Windows.PropertyChangedCallback(IsContentAlwaysExpandedChanged)));
        /// <summary>
        /// The stored value alone; the CLR getter ORs it with IsContentAlwaysExpanded. Every change
        /// of this stored value animates and raises IsContentExpandedChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty IsContentExpandedProperty = System.Windows.DependencyProperty.Register("IsContentExpanded", typeof(bool), typeof(ExpandableItem), new System.Windows.PropertyMetadata(false, new System.Windows.PropertyChangedCallback(HandleIsContentExpandedChange)));
        public static readonly System.Windows.DependencyProperty TextKeyProperty = System.Windows.DependencyProperty.Register("TextKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty GraphicKeyProperty = System.Windows.DependencyProperty.Register("GraphicKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty GraphicColorKeyProperty = System.Windows.DependencyProperty.Register("GraphicColorKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty CommandProperty = System.Windows.DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty ShowSeparatorProperty = System.Windows.DependencyProperty.Register("ShowSeparator", typeof(bool), typeof(ExpandableItem), new System.Windows.PropertyMetadata(true));
        /// <summary>
        /// When true, the header button's Selected state is tied two-way to IsContentExpanded; see
        /// SelectWhenExpandedChanged.
        /// </summary>
        public static readonly System.Windows.DependencyProperty SelectWhenExpandedProperty = System.Windows.DependencyProperty.Register("SelectWhenExpanded", typeof(bool), typeof(ExpandableItem), new System.Windows.PropertyMetadata(false, new System.Windows.PropertyChangedCallback(SelectWhenExpandedChanged)));
        public static readonly System.Windows.DependencyProperty DrawAttentionEnabledProperty = System.Windows.DependencyProperty.Register("DrawAttentionEnabled", typeof(bool), typeof(ExpandableItem), new System.Windows.PropertyMetadata(false));
        public static readonly System.Windows.DependencyProperty DrawAttentionGlyphKeyProperty = System.Windows.DependencyProperty.Register("DrawAttentionGlyphKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty SelectedDrawAttentionGlyphKeyProperty = System.Windows.DependencyProperty.Register("SelectedDrawAttentionGlyphKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty DrawAttentionGlyphColorKeyProperty = System.Windows.DependencyProperty.Register("DrawAttentionGlyphColorKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty SelectedDrawAttentionGlyphColorKeyProperty = System.Windows.DependencyProperty.Register("SelectedDrawAttentionGlyphColorKey", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        public static readonly System.Windows.DependencyProperty MenuButtonAutomationNameProperty = System.Windows.DependencyProperty.Register("MenuButtonAutomationName", typeof(string), typeof(ExpandableItem), new System.Windows.PropertyMetadata((System.Windows.PropertyChangedCallback)null));
        /// <summary>
        /// Collapsed by default, so a host has to opt in to show the arrow.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArrowVisibilityProperty = System.Windows.DependencyProperty.Register("ArrowVisibility", typeof(System.Windows.Visibility), typeof(ExpandableItem), new System.Windows.PropertyMetadata(System.Windows.Visibility.Collapsed));
        /// <summary>
        /// The default chevron matches the collapsed shape that AnimateToCurrentState assigns, with
        /// its point at y=1; the expanded shape mirrors it with the point at y=0, which on WPF's
        /// downward y-axis is the top.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArrowPathProperty = System.Windows.DependencyProperty.Register("ArrowPath", typeof(System.Windows.Media.Geometry), typeof(ExpandableItem), new System.Windows.PropertyMetadata(System.Windows.Media.Geometry.Parse("M0,0 L0.525,1.0 M0.465,1.0 L1,0")));

        /// <summary>
        /// Bubbles, so any ancestor can handle it; raised after each expansion change starts
        /// animating, and also directly by some button clicks.
        /// </summary>
        public static readonly System.Windows.RoutedEvent IsContentExpandedChangedEvent = System.Windows.EventManager.RegisterRoutedEvent("IsContentExpandedChanged", System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(ExpandableItem));
        /// <summary>
        /// Raised only when an expanding storyboard completes, never after a collapse.
        /// </summary>
        public static readonly System.Windows.RoutedEvent ContentExpandCompleteEvent = System.Windows.EventManager.RegisterRoutedEvent("ContentExpandComplete", System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(ExpandableItem));

        public ExpandableItem() {
            // InitializeComponent builds the XAML tree and assigns the named elements theButton
            // and ContentGrid that the callbacks and animations below rely on.
            InitializeComponent();
        }

        public string MainBackgroundColor {
            get { return (string)GetValue(MainBackgroundColorProperty); }
            set { SetValue(MainBackgroundColorProperty, value); }
        }

        public System.Windows.FrameworkElement ExpandableContent {
            get { return (System.Windows.FrameworkElement)GetValue(ExpandableContentProperty); }
            set { SetValue(ExpandableContentProperty, value); }
        }

        private static void ExpandableContentChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
            DoIfExpandableItem(d, self => {
                if (self.ExpandableContent != null) {
                    // Replacing RenderTransform discards any transform the element already had; it
                    // has to be a ScaleTransform for the RenderTransform.ScaleY animation path to
                    // resolve.
                    self.ExpandableContent.RenderTransform = new System.Windows.Media.ScaleTransform { ScaleY = 0d };
                }
                // Opacity isn't reset here, so the fade starts from the element's current opacity.
                // If the item is collapsed, the collapse storyboard runs and holds the new content
                // at scale 0.
                self.AnimateToCurrentState();
            });
        }

        public bool IsContentAlwaysExpanded {
            get { return (bool)GetValue(IsContentAlwaysExpandedProperty); }
            set {
                // Setting through the CLR wrapper also sets IsContentExpanded; XAML and bindings
                // bypass the wrapper, which is why the change callback does the same.
                SetValue(IsContentAlwaysExpandedProperty, value);
                if (value) {
                    IsContentExpanded = value;
                }
            }
        }

        private static void IsContentAlwaysExpandedChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
            bool alwaysExpanded = (bool)e.NewValue;
            DoIfExpandableItem(d, self => {
                // Only true is acted on. If IsContentExpanded was already stored as true, no
                // change fires and no animation runs.
                if (alwaysExpanded) {
                    self.IsContentExpanded = true;
                }
            });
        }

        public bool IsContentExpanded {
            // Example: stored false with IsContentAlwaysExpanded true reads as true here, so
            // AnimateToCurrentState keeps the content open, while
            // GetValue(IsContentExpandedProperty) still returns false.
            get { return (bool)GetValue(IsContentExpandedProperty) || (bool)GetValue(IsContentAlwaysExpandedProperty); }
            set { SetValue(IsContentExpandedProperty, value); }
        }

        private static void HandleIsContentExpandedChange(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
            DoIfExpandableItem(d, self => {
                // The animation starts before the event is raised, so handlers see the storyboard
                // already begun; ContentExpandComplete marks its end.
                self.AnimateToCurrentState();
                self.RaiseIsContentExpandedChangedEvent();
            });
        }

        public string TextKey {
            get { return (string)GetValue(TextKeyProperty); }
            set { SetValue(TextKeyProperty, value); }
        }

        public string GraphicKey {
            get { return (string)GetValue(GraphicKeyProperty); }
            set { SetValue(GraphicKeyProperty, value); }
        }

        public string GraphicColorKey {
            get { return (string)GetValue(GraphicColorKeyProperty); }
            set { SetValue(GraphicColorKeyProperty, value); }
        }

        public System.Windows.Input.ICommand Command {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool ShowSeparator {
            get { return (bool)GetValue(ShowSeparatorProperty); }
            set { SetValue(ShowSeparatorProperty, value); }
        }

        public bool SelectWhenExpanded {
            get { return (bool)GetValue(SelectWhenExpandedProperty); }
            set { SetValue(SelectWhenExpandedProperty, value); }
        }

        private static void SelectWhenExpandedChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
            ExpandableItem item = d as ExpandableItem;
            if (item != null) {
                // Only acts when the button's content is a MenuButtonContent; otherwise the flag
                // has no effect. The callback runs only on change, so the default false never
                // clears anything.
                MenuButtonContent buttonContent = item.theButton.Content as MenuButtonContent;
                if (buttonContent != null) {
                    if (item.SelectWhenExpanded) {
                        // Two-way: selecting the button writes IsContentExpanded, which triggers
                        // the animation, and expanding by other means marks the button selected.
                        item.SetBinding(buttonContent, MenuButtonContent.SelectedProperty, "IsContentExpanded");
                        buttonContent.SelectedBackgroundColorKey = "Common.LightSlate";
                        buttonContent.SelectedTextColorKey = "Common.Slate";
                        buttonContent.SelectedGlyphColorKey = "Common.Slate";
                        return;
                    }
                    // Copying the unselected colour keys into the selected ones makes a selected
                    // button look the same as an unselected one, so selection no longer shows.
                    System.Windows.Data.BindingOperations.ClearBinding(buttonContent, MenuButtonContent.SelectedProperty);
                    buttonContent.SelectedBackgroundColorKey = buttonContent.BackgroundColorKey;
                    buttonContent.SelectedTextColorKey = buttonContent.TextColorKey;
                    buttonContent.SelectedGlyphColorKey = buttonContent.GlyphColorKey;
                }
            }
        }

        /// <summary>
        /// Binds a property of d to a property of this control by path;
        /// UpdateSourceTrigger.PropertyChanged writes each target change back at once rather than
        /// waiting.
        /// </summary>
        private void SetBinding(System.Windows.DependencyObject d, System.Windows.DependencyProperty prop, string path) {
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
            binding.Source = this;
            binding.Path = new System.Windows.PropertyPath(path);
            binding.Mode = System.Windows.Data.BindingMode.TwoWay;
            binding.UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged;
            System.Windows.Data.BindingOperations.SetBinding(d, prop, binding);
        }

        public bool DrawAttentionEnabled {
            get { return (bool)GetValue(DrawAttentionEnabledProperty); }
            set { SetValue(DrawAttentionEnabledProperty, value); }
        }

        public string DrawAttentionGlyphKey {
            get { return (string)GetValue(DrawAttentionGlyphKeyProperty); }
            set { SetValue(DrawAttentionGlyphKeyProperty, value); }
        }

        public string SelectedDrawAttentionGlyphKey {
            get { return (string)GetValue(SelectedDrawAttentionGlyphKeyProperty); }
            set { SetValue(SelectedDrawAttentionGlyphKeyProperty, value); }
        }

        public string DrawAttentionGlyphColorKey {
            get { return (string)GetValue(DrawAttentionGlyphColorKeyProperty); }
            set { SetValue(DrawAttentionGlyphColorKeyProperty, value); }
        }

        public string SelectedDrawAttentionGlyphColorKey {
            get { return (string)GetValue(SelectedDrawAttentionGlyphColorKeyProperty); }
            set { SetValue(SelectedDrawAttentionGlyphColorKeyProperty, value); }
        }

        public string MenuButtonAutomationName {
            get { return (string)GetValue(MenuButtonAutomationNameProperty); }
            set { SetValue(MenuButtonAutomationNameProperty, value); }
        }

        public System.Windows.Visibility ArrowVisibility {
            get { return (System.Windows.Visibility)GetValue(ArrowVisibilityProperty); }
            set { SetValue(ArrowVisibilityProperty, value); }
        }

        public System.Windows.Media.Geometry ArrowPath {
            get { return (System.Windows.Media.Geometry)GetValue(ArrowPathProperty); }
            set { SetValue(ArrowPathProperty, value); }
        }

        public event System.Windows.RoutedEventHandler IsContentExpandedChanged {
            add { AddHandler(IsContentExpandedChangedEvent, value); }
            remove { RemoveHandler(IsContentExpandedChangedEvent, value); }
        }

        private void RaiseIsContentExpandedChangedEvent() {
            // RaiseEvent fills in this control as the source, and the event then bubbles up
            // through its ancestors.
            System.Windows.RoutedEventArgs args = new System.Windows.RoutedEventArgs(IsContentExpandedChangedEvent);
            RaiseEvent(args);
        }

        public event System.Windows.RoutedEventHandler ContentExpandComplete {
            add { AddHandler(ContentExpandCompleteEvent, value); }
            remove { RemoveHandler(ContentExpandCompleteEvent, value); }
        }

        private void RaiseContentExpandCompleteEvent() {
            System.Windows.RoutedEventArgs args = new System.Windows.RoutedEventArgs(ContentExpandCompleteEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// Builds a fresh storyboard from the current state on each call rather than toggling, so a
        /// repeated call with the same state just re-targets the same end values. Begin's default
        /// handoff replaces running animations on the same properties, and since no animation sets
        /// From, a reversal continues from the current value. Example: collapsing halfway through a
        /// 300 ms expand shrinks from the scale reached so far back to 0.
        /// </summary>
        private void AnimateToCurrentState() {
            // With no content, expand is false even when IsContentExpanded is true, so the grid is
            // shrunk.
            bool expand = IsContentExpanded && ExpandableContent != null;
            System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
            double fadeDuration = 300d;
            double scaleDuration = 300d;
            System.Windows.Media.Animation.EasingMode easingMode = System.Windows.Media.Animation.EasingMode.EaseOut;
            // Shared by both scale animations so grid and content move in step; QuinticEase with
            // EaseOut moves fast at first and settles slowly.
            System.Windows.Media.Animation.IEasingFunction scaleEasing = new System.Windows.Media.Animation.QuinticEase { EasingMode = easingMode };
            if (expand) {
                System.Windows.Media.Animation.DoubleAnimation fadeIn = new System.Windows.Media.Animation.DoubleAnimation();
                fadeIn.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(fadeDuration));
                fadeIn.To = 1d;
                // CircleEase with EaseIn changes slowly at first, so the content becomes visible
                // later than it grows.
                fadeIn.EasingFunction = new System.Windows.Media.Animation.CircleEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn };
                System.Windows.Media.Animation.Storyboard.SetTarget(fadeIn, ExpandableContent);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(fadeIn, new System.Windows.PropertyPath(System.Windows.UIElement.OpacityProperty));
                storyboard.Children.Add(fadeIn);

                System.Windows.Media.Animation.DoubleAnimation growGrid = new System.Windows.Media.Animation.DoubleAnimation();
                growGrid.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(scaleDuration));
                growGrid.To = 1d;
                growGrid.EasingFunction = scaleEasing;
                System.Windows.Media.Animation.Storyboard.SetTarget(growGrid, ContentGrid);
                // LayoutTransform scaling changes the space the grid takes in layout, so elements
                // around it move; the path needs ContentGrid's LayoutTransform to have a ScaleY.
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(growGrid, new System.Windows.PropertyPath("LayoutTransform.ScaleY"));
                storyboard.Children.Add(growGrid);

                System.Windows.Media.Animation.DoubleAnimation growContent = new System.Windows.Media.Animation.DoubleAnimation();
                growContent.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(scaleDuration));
                growContent.To = 1d;
                growContent.EasingFunction = scaleEasing;
                System.Windows.Media.Animation.Storyboard.SetTarget(growContent, ExpandableContent);
                // RenderTransform scaling only changes drawing, squashing the content visually
                // without affecting layout.
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(growContent, new System.Windows.PropertyPath("RenderTransform.ScaleY"));
                storyboard.Children.Add(growContent);

                // Points the chevron up while expanded; the collapse branch restores the default
                // shape.
                ArrowPath = System.Windows.Media.Geometry.Parse("M0,1 L0.525,0.0 M0.465,0.0 L1,1");
            } else {
                if (ExpandableContent != null) {
                    System.Windows.Media.Animation.DoubleAnimation fadeOut = new System.Windows.Media.Animation.DoubleAnimation();
                    fadeOut.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(fadeDuration));
                    fadeOut.To = 0d;
                    fadeOut.EasingFunction = new System.Windows.Media.Animation.CircleEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseIn };
                    System.Windows.Media.Animation.Storyboard.SetTarget(fadeOut, ExpandableContent);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(fadeOut, new System.Windows.PropertyPath(System.Windows.UIElement.OpacityProperty));
                    storyboard.Children.Add(fadeOut);
                }

                // The grid shrinks even with no content, so an expanded but empty item collapses
                // to zero height.
                System.Windows.Media.Animation.DoubleAnimation shrinkGrid = new System.Windows.Media.Animation.DoubleAnimation();
                shrinkGrid.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(scaleDuration));
                shrinkGrid.To = 0d;
                shrinkGrid.EasingFunction = scaleEasing;
                System.Windows.Media.Animation.Storyboard.SetTarget(shrinkGrid, ContentGrid);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(shrinkGrid, new System.Windows.PropertyPath("LayoutTransform.ScaleY"));
                storyboard.Children.Add(shrinkGrid);

                if (ExpandableContent != null) {
                    System.Windows.Media.Animation.DoubleAnimation shrinkContent = new System.Windows.Media.Animation.DoubleAnimation();
                    shrinkContent.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(scaleDuration));
                    shrinkContent.To = 0d;
                    shrinkContent.EasingFunction = scaleEasing;
                    System.Windows.Media.Animation.Storyboard.SetTarget(shrinkContent, ExpandableContent);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(shrinkContent, new System.Windows.PropertyPath("RenderTransform.ScaleY"));
                    storyboard.Children.Add(shrinkContent);
                }

                ArrowPath = System.Windows.Media.Geometry.Parse("M0,0 L0.525,1.0 M0.465,1.0 L1,0");
            }
            if (expand) {
                // Subscribed on this storyboard only, and only when expanding, so a collapse never
                // reports completion.
                storyboard.Completed += (s, e) => RaiseContentExpandCompleteEvent();
            }
            // Animated values are held after completion, so later local writes to these Opacity or
            // ScaleY values stay masked by the held animation.
            storyboard.Begin();
        }

        private static void DoIfExpandableItem(System.Windows.DependencyObject d, System.Action<ExpandableItem> action) {
            ExpandableItem item = d as ExpandableItem;
            // Callbacks can receive any DependencyObject; anything that isn't an ExpandableItem,
            // or a null action, is ignored.
            if (item != null && action != null) {
                action(item);
            }
        }

        private void ContentButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Example: collapsed with content gives true and expands; expanded gives false and
            // collapses; with no content the result is always false.
            bool expand = !IsContentExpanded && ExpandableContent != null;
            IsContentExpanded = expand;
            // With no content the property often stays false, so no change callback fires and the
            // event is raised here so the click is still reported. With IsContentAlwaysExpanded
            // the getter stays true whatever is stored, and the event is raised here as well.
            if (ExpandableContent == null || IsContentAlwaysExpanded) {
                RaiseIsContentExpandedChangedEvent();
            }
        }
    }
}
