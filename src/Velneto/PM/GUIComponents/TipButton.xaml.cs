/*
 * A WPF user control that pairs a button with a collapsible content area and a modal help window.
 * Changing IsContentExpanded runs HandleIsContentExpandedChange. That rebuilds a storyboard that
 * scales ContentGrid and ExpandableContent vertically, fades the content, flips the arrow geometry
 * and raises bubbling routed events. When SelectWhenExpanded is on, the inner MenuButtonContent's
 * Selected state is bound two-way to expansion, so the button and the panel move together. The
 * click handler clears the attention flag and opens a HelpWindow chosen from TipsName. It keeps
 * that window in a field so DrawAttentionEnabled can refuse to turn on while its popup is open.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Velneto.RetailPlatform.Gui.WPF;
using System.Windows.Automation.Provider;
using System.Windows.Automation;


namespace Velneto.PM.GUIComponents
{
    [ContentProperty("ExpandableContent")]
    public partial class TipButton : UserControl
    {
        /// <summary>
        /// Holds the most recent help window opened by ContentButton_Click and stays null until the
        /// first click; the DrawAttentionEnabled setter reads its Popup.
        /// </summary>
        private HelpWindow help;

        public TipButton()
        {
            // InitializeComponent builds the XAML tree and assigns the named elements theButton
            // and ContentGrid, which the callbacks and animations below use.
            InitializeComponent();
        }


        public string MainBackgroundColor
        {
            get { return (string)GetValue(MainBackgroundColorProperty); }
            set { SetValue(MainBackgroundColorProperty, value); }
        }

        public static readonly DependencyProperty MainBackgroundColorProperty = DependencyProperty.Register(
            "MainBackgroundColor", typeof(string), typeof(TipButton), new PropertyMetadata("Common.White"));

        /// <summary>
        /// Chooses which help window ContentButton_Click opens; see the mapping there.
        /// </summary>
        public string TipsName
        {
            get { return (string)GetValue(TipsNameProperty); }
            set { SetValue(TipsNameProperty, value); }
        }

        public static readonly DependencyProperty TipsNameProperty = DependencyProperty.Register(
            "TipsName", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public double ImageDimensions
        {
            get { return (double)GetValue(ImageDimensionsProperty); }
            set { SetValue(ImageDimensionsProperty, value); }
        }

        /// <summary>
        /// The default is cast to double because dependency property metadata must match the
        /// registered type exactly; an int 60 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty ImageDimensionsProperty = DependencyProperty.Register(
            "ImageDimensions", typeof(double), typeof(TipButton), new PropertyMetadata((double)60));

        /// <summary>
        /// Also the control's XAML content property, per the ContentProperty attribute, so child
        /// markup of a TipButton lands here and triggers ExpandableContentChanged.
        /// </summary>
        public static readonly DependencyProperty ExpandableContentProperty = DependencyProperty.Register(
            "ExpandableContent", 
            typeof(FrameworkElement), 
            typeof(TipButton), 
            new PropertyMetadata(null, new PropertyChangedCallback(ExpandableContentChanged)));

        public FrameworkElement ExpandableContent
        {
            get { return (FrameworkElement)GetValue(ExpandableContentProperty); }
            set { SetValue(ExpandableContentProperty, value); }
        }

        /// <summary>
        /// Runs whenever a new element is assigned. A ScaleTransform with ScaleY 0 makes the
        /// element start collapsed and supplies the transform that the RenderTransform.ScaleY
        /// animation path needs. It then animates to the current state, so content assigned while
        /// expanded grows open at once.
        /// </summary>
        static void ExpandableContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DoIfTipButton(d, self =>
            {
                if (self.ExpandableContent != null)
                {
                    self.ExpandableContent.RenderTransform = new ScaleTransform() { ScaleY = 0 };
                }

                self.AnimateToCurrentState();
            });
        }

        public static readonly DependencyProperty IsContentAlwaysExpandedProperty = DependencyProperty.Register(
            "IsContentAlwaysExpanded",
            typeof(bool),
            typeof(TipButton),
            new PropertyMetadata(false));

        public bool IsContentAlwaysExpanded
        {
            get { return (bool)GetValue(IsContentAlwaysExpandedProperty); }
            set 
            { 
                SetValue(IsContentAlwaysExpandedProperty, value);
                // This forwarding happens only through this CLR setter, because XAML and bindings
                // call SetValue directly. Turning the flag off leaves IsContentExpanded as it was.
                if (value)
                {
                    IsContentExpanded = value;
                }

            }
        }

        public static readonly DependencyProperty IsContentExpandedProperty = DependencyProperty.Register(
            "IsContentExpanded",
            typeof(bool),
            typeof(TipButton),
            new PropertyMetadata(false, new PropertyChangedCallback(HandleIsContentExpandedChange)));

        public bool IsContentExpanded
        {
            // The getter reports true when either flag is set; for example,
            // IsContentExpandedProperty false with IsContentAlwaysExpanded true gives true.
            // Bindings and the change callback see only the raw IsContentExpandedProperty value,
            // not this OR.
            get { return (bool)GetValue(IsContentExpandedProperty) || (bool)GetValue(IsContentAlwaysExpandedProperty); }
            set 
            { 
                SetValue(IsContentExpandedProperty, value); 
            }
        }


        /// <summary>
        /// Fires only on IsContentExpandedProperty changes, and WPF skips it when the new value
        /// equals the old one, so setting true twice neither restarts the animation nor raises the
        /// event twice.
        /// </summary>
        static void HandleIsContentExpandedChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DoIfTipButton(d, self =>
            {
                self.AnimateToCurrentState();
                // IsContentExpandedChanged is raised right after the storyboard starts, not when
                // it ends; ContentExpandComplete marks completion.
                self.RaiseIsContentExpandedChangedEvent();
            });
        }

        public static readonly DependencyProperty TextKeyProperty = DependencyProperty.Register(
            "TextKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string TextKey
        {
            get { return (string)GetValue(TextKeyProperty); }
            set { SetValue(TextKeyProperty, value); }
        }

        public static readonly DependencyProperty GraphicKeyProperty = DependencyProperty.Register(
            "GraphicKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string GraphicKey
        {
            get { return (string)GetValue(GraphicKeyProperty); }
            set { SetValue(GraphicKeyProperty, value); }
        }

        public static readonly DependencyProperty GraphicColorKeyProperty = DependencyProperty.Register(
            "GraphicColorKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string GraphicColorKey
        {
            get { return (string)GetValue(GraphicColorKeyProperty); }
            set { SetValue(GraphicColorKeyProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(TipButton), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty SelectWhenExpandedProperty = DependencyProperty.Register(
            "SelectWhenExpanded",
            typeof(bool),
            typeof(TipButton),
            new PropertyMetadata(false, new PropertyChangedCallback(SelectWhenExpandedChanged)));

        public bool SelectWhenExpanded
        {
            get { return (bool)GetValue(SelectWhenExpandedProperty); }
            set { SetValue(SelectWhenExpandedProperty, value); }
        }

        static void SelectWhenExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TipButton)
            {
                var self = d as TipButton;
                // Acts only when the inner button's content is a MenuButtonContent; with any other
                // content this change has no effect.
                var content = self.theButton.Content as MenuButtonContent;
                if (content != null)
                {
                    if (self.SelectWhenExpanded)
                    {
                        // Two-way: expanding the panel marks the button selected, and selecting
                        // the button writes back to IsContentExpandedProperty, which expands the
                        // panel.
                        self.SetBinding(content, MenuButtonContent.SelectedProperty, "IsContentExpanded");

                        content.SelectedBackgroundColorKey = "Common.LightSlate";
                        content.SelectedTextColorKey = "Common.Slate";
                        content.SelectedGlyphColorKey = "Common.Slate";
                    }
                    else
                    {
                        // Unbinding and then copying the normal color keys into the selected ones
                        // makes a selected state, if set some other way, look the same as the
                        // unselected one.
                        BindingOperations.ClearBinding(content, MenuButtonContent.SelectedProperty);
                        content.SelectedBackgroundColorKey = content.BackgroundColorKey;
                        content.SelectedTextColorKey = content.TextColorKey;
                        content.SelectedGlyphColorKey = content.GlyphColorKey;
                    }
                }
            }
        }

        /// <summary>
        /// Binds prop on d to path on this control, TwoWay with the PropertyChanged trigger, so
        /// target changes push back at once rather than on focus loss; any earlier binding on that
        /// property is replaced.
        /// </summary>
        void SetBinding(DependencyObject d, DependencyProperty prop, string path)
        {
            var binding = new Binding();
            binding.Source = this;
            binding.Path = new PropertyPath(path);
            binding.Mode = BindingMode.TwoWay;
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

            BindingOperations.SetBinding(d, prop, binding);
        }

        public static readonly DependencyProperty DrawAttentionEnabledProperty = DependencyProperty.Register(
            "DrawAttentionEnabled",
            typeof(bool),
            typeof(TipButton),
            new PropertyMetadata(false));

        public bool DrawAttentionEnabled
        {
            get { return (bool)GetValue(DrawAttentionEnabledProperty); }
            set 
            {
                // help is null until the first click. While the help popup is open, any request is
                // stored as false. Like the other setters here, this check runs only when the CLR
                // setter is used.
                if (help != null && help.Popup.IsOpen)
                { 
                    SetValue(DrawAttentionEnabledProperty, false); 
                }
                else
                { 
                    SetValue(DrawAttentionEnabledProperty, value); 
                } 
            }
        }

        public static readonly DependencyProperty DrawAttentionGlyphKeyProperty = DependencyProperty.Register(
            "DrawAttentionGlyphKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string DrawAttentionGlyphKey
        {
            get { return (string)GetValue(DrawAttentionGlyphKeyProperty); }
            set { SetValue(DrawAttentionGlyphKeyProperty, value); }
        }

        public static readonly DependencyProperty SelectedDrawAttentionGlyphKeyProperty = DependencyProperty.Register(
            "SelectedDrawAttentionGlyphKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string SelectedDrawAttentionGlyphKey
        {
            get { return (string)GetValue(SelectedDrawAttentionGlyphKeyProperty); }
            set { SetValue(SelectedDrawAttentionGlyphKeyProperty, value); }
        }

        public static readonly DependencyProperty DrawAttentionGlyphColorKeyProperty = DependencyProperty.Register(
            "DrawAttentionGlyphColorKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string DrawAttentionGlyphColorKey
        {
            get { return (string)GetValue(DrawAttentionGlyphColorKeyProperty); }
            set { SetValue(DrawAttentionGlyphColorKeyProperty, value); }
        }

        public static readonly DependencyProperty SelectedDrawAttentionGlyphColorKeyProperty = DependencyProperty.Register(
            "SelectedDrawAttentionGlyphColorKey", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string SelectedDrawAttentionGlyphColorKey
        {
            get { return (string)GetValue(SelectedDrawAttentionGlyphColorKeyProperty); }
            set { SetValue(SelectedDrawAttentionGlyphColorKeyProperty, value); }
        }

        public static readonly DependencyProperty MenuButtonAutomationNameProperty = DependencyProperty.Register(
            "MenuButtonAutomationName", typeof(string), typeof(TipButton), new PropertyMetadata(null));

        public string MenuButtonAutomationName
        {
            get { return (string)GetValue(MenuButtonAutomationNameProperty); }
            set { SetValue(MenuButtonAutomationNameProperty, value); }
        }

        public static readonly DependencyProperty ArrowVisibilityProperty = DependencyProperty.Register(
            "ArrowVisibility", typeof(Visibility), typeof(TipButton), new PropertyMetadata(Visibility.Collapsed));

        public Visibility ArrowVisibility
        {
            get { return (Visibility)GetValue(ArrowVisibilityProperty); }
            set { SetValue(ArrowVisibilityProperty, value); }
        }

        /// <summary>
        /// Default chevron in a unit box: two strokes run from the top corners to near the bottom
        /// middle and overlap between x 0.465 and 0.525, so the tip shows no gap.
        /// AnimateToCurrentState swaps this for the upward version and back.
        /// </summary>
        public static readonly DependencyProperty ArrowPathProperty = DependencyProperty.Register(
            "ArrowPath",
            typeof(Geometry),
            typeof(TipButton),
            new PropertyMetadata(Geometry.Parse("M0,0 L0.525,1.0 M0.465,1.0 L1,0")));

        public Geometry ArrowPath
        {
            get { return (Geometry)GetValue(ArrowPathProperty); }
            set { SetValue(ArrowPathProperty, value); }
        }

        /// <summary>
        /// Bubbles, so an ancestor can handle expansion changes from any TipButton inside it.
        /// </summary>
        public static readonly RoutedEvent IsContentExpandedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsContentExpandedChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(TipButton));

        public event RoutedEventHandler IsContentExpandedChanged
        {
            add { AddHandler(IsContentExpandedChangedEvent, value); }
            remove { RemoveHandler(IsContentExpandedChangedEvent, value); }
        }

        void RaiseIsContentExpandedChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(IsContentExpandedChangedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Raised only after an expand storyboard completes; collapsing never raises it.
        /// </summary>
        public static readonly RoutedEvent ContentExpandCompleteEvent = EventManager.RegisterRoutedEvent(
            "ContentExpandComplete",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(TipButton));

        public event RoutedEventHandler ContentExpandComplete
        {
            add { AddHandler(ContentExpandCompleteEvent, value); }
            remove { RemoveHandler(ContentExpandCompleteEvent, value); }
        }

        void RaiseContentExpandCompleteEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ContentExpandCompleteEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Builds a fresh storyboard toward the current state on each call. No animation sets From,
        /// so each one starts from the property's current animated value. For example, reversing a
        /// collapse when ContentGrid's ScaleY is at 0.4 runs from 0.4 to 1 over the same 300 ms,
        /// and Begin's default hand-off replaces the animations already running on those
        /// properties.
        /// </summary>
        void AnimateToCurrentState()
        {
            // Expanding needs content: with no ExpandableContent, the method takes the collapse
            // branch even when IsContentExpanded is true.
            var toBeExpanded = IsContentExpanded && ExpandableContent != null;

            var group = new Storyboard();
            var openMilliseconds = 300;
            var closeMilliseconds = 300;
            var mode = EasingMode.EaseOut;
            // One QuinticEase instance is shared by all the scale animations; the opacity
            // animations each get their own CircleEase EaseIn.
            IEasingFunction easing = new QuinticEase() { EasingMode = mode };
            if (toBeExpanded)
            {
                //show popup content
                var showContentAnimation = new DoubleAnimation();
                showContentAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(openMilliseconds));
                showContentAnimation.To = 1;
                showContentAnimation.EasingFunction =
                    new CircleEase() { EasingMode = EasingMode.EaseIn };

                Storyboard.SetTarget(showContentAnimation, ExpandableContent);
                Storyboard.SetTargetProperty(
                    showContentAnimation,
                    new PropertyPath(UIElement.OpacityProperty));

                group.Children.Add(showContentAnimation);

                //popup expand animation of the content grid
                var expandPopupWidthAnimation = new DoubleAnimation();
                expandPopupWidthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(closeMilliseconds));
                expandPopupWidthAnimation.To = 1;
                expandPopupWidthAnimation.EasingFunction = easing;

                // ContentGrid's LayoutTransform must be a transform with a ScaleY property, such
                // as a ScaleTransform, for this path to resolve when the storyboard begins.
                Storyboard.SetTarget(expandPopupWidthAnimation, ContentGrid);
                Storyboard.SetTargetProperty(
                    expandPopupWidthAnimation,
                    new PropertyPath("LayoutTransform.ScaleY"));

                group.Children.Add(expandPopupWidthAnimation);

                //popup expand animation of the content
                var expandPopupHeightAnimation = new DoubleAnimation();
                expandPopupHeightAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(closeMilliseconds));
                expandPopupHeightAnimation.To = 1;
                expandPopupHeightAnimation.EasingFunction = easing;

                // Targets the ScaleTransform set up in ExpandableContentChanged. The
                // LayoutTransform on ContentGrid changes the space layout gives the grid, while
                // this render scale only changes how the content is drawn.
                Storyboard.SetTarget(expandPopupHeightAnimation, ExpandableContent);
                Storyboard.SetTargetProperty(
                    expandPopupHeightAnimation,
                    new PropertyPath("RenderTransform.ScaleY"));

                group.Children.Add(expandPopupHeightAnimation);

                // Upward chevron, the default strokes mirrored vertically, shown while expanded.
                ArrowPath = Geometry.Parse("M0,1 L0.525,0.0 M0.465,0.0 L1,1");
            }
            else
            {
                //hide popup content
                if (ExpandableContent != null)
                {
                    var hideContentAnimation = new DoubleAnimation();
                    hideContentAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(openMilliseconds));
                    hideContentAnimation.To = 0;
                    hideContentAnimation.EasingFunction =
                        new CircleEase() { EasingMode = EasingMode.EaseIn };

                    Storyboard.SetTarget(hideContentAnimation, ExpandableContent);
                    Storyboard.SetTargetProperty(
                        hideContentAnimation,
                        new PropertyPath(UIElement.OpacityProperty));

                    group.Children.Add(hideContentAnimation);
                }

                //popup hide animation of the content grid
                var hidePopupWidthAnimation = new DoubleAnimation();
                hidePopupWidthAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(closeMilliseconds));
                hidePopupWidthAnimation.To = 0;
                hidePopupWidthAnimation.EasingFunction = easing;

                Storyboard.SetTarget(hidePopupWidthAnimation, ContentGrid);
                Storyboard.SetTargetProperty(
                    hidePopupWidthAnimation,
                    new PropertyPath("LayoutTransform.ScaleY"));

                group.Children.Add(hidePopupWidthAnimation);

                //popup hide animation of the content
                var hidePopupHeightAnimation = new DoubleAnimation();
                hidePopupHeightAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(closeMilliseconds));
                hidePopupHeightAnimation.To = 0;
                hidePopupHeightAnimation.EasingFunction = easing;

                Storyboard.SetTarget(hidePopupHeightAnimation, ExpandableContent);
                Storyboard.SetTargetProperty(
                    hidePopupHeightAnimation,
                    new PropertyPath("RenderTransform.ScaleY"));

                // Added only when content exists, matching the opacity animation above.
                if (ExpandableContent != null)
                {
                    group.Children.Add(hidePopupHeightAnimation);
                }

                ArrowPath = Geometry.Parse("M0,0 L0.525,1.0 M0.465,1.0 L1,0");
            }

            if (toBeExpanded)
            {
                // Subscribed on this storyboard only and only when expanding, so each expand run
                // raises ContentExpandComplete from its own Completed handler.
                group.Completed += ((s, e) =>
                {
                    RaiseContentExpandCompleteEvent();
                });
            }

            group.Begin();
        }



        static void DoIfTipButton(DependencyObject d, Action<TipButton> a)
        {
            // Static property callbacks receive a plain DependencyObject; the action runs only
            // when that object is a TipButton and the action is not null, and otherwise nothing
            // happens.
            TipButton currentTipButton = d as TipButton;
            if (currentTipButton != null && a != null)
            {
                a(currentTipButton);
            }


        }


        private void ContentButton_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first; at this point help still refers to the previous window, if any, so
            // the setter checks that window's popup.
            DrawAttentionEnabled = false;

            // Photobook and calendar names need exact matches, while Miniprints and Wall are
            // case-sensitive substring tests. Order matters, so a name containing both Miniprints
            // and Wall maps to Tip_Miniprints. Null or any unmatched name, such as "wall" in lower
            // case, falls back to Tip_Color. Example: "WallTilesLarge" contains "Wall" and opens
            // Tip_WallTiles.
            if (TipsName == "PhotobookDouble")
            {
                help = new HelpWindow(HelpWindowType.Tip_Photobook_Double);
            }
            else if (TipsName == "PhotobookSingle")
            {
                help = new HelpWindow(HelpWindowType.Tip_Photobook_Single);
            }
            else if (TipsName != null && TipsName.Contains("Miniprints"))
            {
                help = new HelpWindow(HelpWindowType.Tip_Miniprints);
            }
            else if (TipsName != null && TipsName.Contains("Wall"))
            {
                help = new HelpWindow(HelpWindowType.Tip_WallTiles);

            }
            else if (TipsName == "CalendarSingle")
            {
                help = new HelpWindow(HelpWindowType.Tip_Calendar_Single);
            }
            else if (TipsName == "CalendarDouble")
            {
                help = new HelpWindow(HelpWindowType.Tip_Calendar_Double);
            }
            else if (TipsName == "CalendarDesktop")
            {
                help = new HelpWindow(HelpWindowType.Tip_Calendar_Desktop);
            }
            else
            {
                help = new HelpWindow(HelpWindowType.Tip_Color);
            }


            // ShowDialog blocks until the window closes; afterwards the window stays referenced in
            // help for DrawAttentionEnabled.
            help.ShowDialog();

        }



    }




}
