using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Gui.WPF
{
    ///<summary>
    /// This button class overrides the standard Button puts the text label on the 
    /// display rather than relying on he image.  This allows for the text to be 
    /// programmitically set rather than hard coded for all the buttons graphics.
    ///</summary>
    public partial class RpButton : System.Windows.Controls.Button, IRpText, IRpButtonGraphics, IRpButtonText, IRpButtonGraphics2
    {

        public static readonly DependencyProperty RpMouseDownAnimationProperty = DependencyProperty.RegisterAttached(
            "RpMouseDownAnimation",
            typeof(Storyboard),
            typeof(RpButton));

        public static readonly DependencyProperty RpMouseUpAnimationProperty = DependencyProperty.RegisterAttached(
            "RpMouseUpAnimation",
            typeof(Storyboard),
            typeof(RpButton));

        public static readonly DependencyProperty TextTagProperty = DependencyProperty.RegisterAttached(
            "RpTextTag",
            typeof(string),
            typeof(RpButton),
            new PropertyMetadata(TextTagPropertyChanged));

        public static readonly DependencyProperty FontTagProperty = DependencyProperty.RegisterAttached(
            "RpFontTag",
            typeof(string),
            typeof(RpButton),
            new PropertyMetadata(FontTagPropertyChanged));

        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.RegisterAttached(
            "TextWrapping",
            typeof(TextWrapping),
            typeof(RpButton),
            new PropertyMetadata(TextWrapping.Wrap));

        public static readonly DependencyProperty TextLanguageProperty =
            DependencyProperty.Register("TextLanguage",
                                        typeof(string),
                                        typeof(RpButton),
                                        new UIPropertyMetadata(TextLanguageChanged));

        public static readonly DependencyProperty GraphicTagProperty = DependencyProperty.RegisterAttached(
            "RpGraphicTag",
            typeof(string),
            typeof(RpButton));

        public static readonly DependencyProperty RpGraphicProperty = DependencyProperty.RegisterAttached(
            "RpGraphic",
            typeof(Image),
            typeof(RpButton),
            new FrameworkPropertyMetadata(OnRpGraphicPropertyChanged));

        public static readonly DependencyProperty RpVerticalTextLocationProperty = DependencyProperty.RegisterAttached(
            "RpVerticalTextLocation",
            typeof(VerticalAlignment),
            typeof(RpButton),
            new PropertyMetadata(VerticalAlignment.Center));

        public static readonly DependencyProperty RpHorizontalTextLocationProperty = DependencyProperty.RegisterAttached(
            "RpHorizontalTextLocation",
            typeof(HorizontalAlignment),
            typeof(RpButton),
            new PropertyMetadata(HorizontalAlignment.Center));

        public static readonly DependencyProperty RpTextMarginProperty = DependencyProperty.RegisterAttached(
            "RpTextMargin",
            typeof(Thickness),
            typeof(RpButton));

        public static readonly DependencyProperty RpTextDownBrushProperty = DependencyProperty.RegisterAttached(
            "RpTextDownBrush",
            typeof(Brush),
            typeof(RpButton));

        public static readonly DependencyProperty RpTextDisabledBrushProperty = DependencyProperty.RegisterAttached(
            "RpTextDisabledBrush",
            typeof(Brush),
            typeof(RpButton));

        ///<summary>The delay before a held button starts repeating.</summary>
        private const double _REPEAT_DELAY = 350.00d;

        ///<summary>Time interval between repeated button clicks.</summary>
        private const double _REPEAT_INTERVAL = .5d;

        ///<summary>Timer for button repeats</summary>
        private DispatcherTimer _repeatTimer = null;

        private static LoggingHelper _log = null;

        public RpButton()
        {
            this.InitializeComponent();
            IsEnabledChanged += new DependencyPropertyChangedEventHandler(RpButton_IsEnabledChanged);
            _log = new LoggingHelper("RpButton");
        }

        private void RpButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateGraphicState();
            UpdateTextBrush();
        }

        ///<summary>A internal timer being fired event</summary>
        ///<param name="sender">The object associated with this event</param>
        ///<param name="e">the event args</param>
        private void _repeatTimer_Tick(object sender, EventArgs e)
        {
            if (_repeatTimer == null)
            {
                return;
            }

            // Hold off the next tick for our repeat interval.
            TimeSpan nextInterval = TimeSpan.FromSeconds(_REPEAT_INTERVAL);
            if (_repeatTimer.Interval != nextInterval)
            {
                _repeatTimer.Interval = nextInterval;
            }

            // Fire repeated click event
            OnClick();
        }

        ///<summary>
        /// Overrides the default down event behavior for the button.
        ///</summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (_repeatTimer != null)
            {
                _repeatTimer.Stop();
                _repeatTimer.Tick -= new EventHandler(_repeatTimer_Tick);
                _repeatTimer = null;
            }

            // Create to service repeats.
            if (RpIsRepeatButton)
            {
                _repeatTimer = new DispatcherTimer(DispatcherPriority.Normal);

                // Waiting before starting the clock.
                _repeatTimer.Interval = TimeSpan.FromMilliseconds(_REPEAT_DELAY);
                _repeatTimer.Tick += new EventHandler(_repeatTimer_Tick);
                _repeatTimer.Start();
            }

            DoMouseDownAnimation();
            base.OnMouseDown(e);
        }

        ///<summary>
        /// Overrides the default up event behavior for the button.
        ///</summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // If we are repeating this button shutdown the repeat mechanism.
            if (_repeatTimer != null)
            {
                _repeatTimer.Stop();
                _repeatTimer.Tick -= new EventHandler(_repeatTimer_Tick);
                _repeatTimer = null;
            }

            DoMouseUpAnimation();

            // Send event logging
            _log.LogInfo("Button Pressed : {0} Repeating?: {1}.", RpTextTag, RpIsRepeatButton);

            base.OnMouseUp(e);
        }

        ///<summary>
        /// Handles state changes based on enabled states, selected states and pressed states such as 
        /// showing the proper graphic background images.
        ///</summary>
        protected void UpdateGraphicState()
        {
            if (IsEnabled)
            {
                _disabled.Opacity = 0;
                _down.Opacity = IsPressed || RpIsSelected ? 1 : 0;
                _up.Opacity = IsPressed || RpIsSelected ? 0 : 1;
                _hilighted.Opacity = RpIsHilighted ? 1 : 0;
            }
            else
            {
                _disabled.Opacity = 1;
                _down.Opacity = 0;
                _up.Opacity = 0;
                _hilighted.Opacity = 0;
            }
        }

        ///<summary>
        /// Handles state changes based on enabled states, selected states and pressed states such as 
        /// showing the proper text graphics.
        ///</summary>
        protected void UpdateTextBrush()
        {
            Brush brush = null;

            if (IsPressed)
            {
                if (RpTextDownBrush != null)
                {
                    brush = RpTextDownBrush;
                }
            }
            else if (IsEnabled)
            {
                if (Foreground != null)
                {
                    brush = Foreground;
                }
            }
            else
            {
                if (RpTextDisabledBrush != null)
                {
                    brush = RpTextDisabledBrush;
                }
            }

            if (brush != null)
            {
                _text.Foreground = brush;
            }
        }

        ///<summary>
        /// Start the mouse down animation if one exists.
        ///</summary>
        protected virtual void DoMouseDownAnimation()
        {
            Storyboard sb = RpMouseDownAnimation;
            if (sb == null)
            {
                UpdateGraphicState();
              UpdateTextBrush();
              return;
            }

            sb.Begin();
        }

        ///<summary>
        /// Start the mouse up animation if one exists.
        ///</summary>
        protected virtual void DoMouseUpAnimation()
        {
            Storyboard sb = RpMouseUpAnimation;
            if (sb == null)
            {
                UpdateGraphicState();
                UpdateTextBrush();
                return;
            }

            sb.Begin();
        }

        ///<summary>
        /// Run at the conclusion of the mouse down animation so the display properties can be updated.
        ///</summary>
        ///<param name="sender">The object associated with this event.</param>
        ///<param name="e">Event args for this event.</param>
        private void MouseDownAnimation_Completed(Object sender, EventArgs e)
        {
            // Set this storyboard to stop so it does not carry on just before it normal termination.  
            // This stops the button from displaying a flicker between up and down states before it can update.
            Storyboard sb = RpMouseDownAnimation;
            sb.Stop();

            UpdateGraphicState();
            UpdateTextBrush();
        }

        ///<summary>
        /// Run at the conclusion of the mouse up animation so the display properties can be updated.
        ///</summary>
        ///<param name="sender">The object associated with this event.</param>
        ///<param name="e">Event args for this event.</param>
        private void MouseUpAnimation_Completed(Object sender, EventArgs e)
        {
            // Set this storyboard to stop so it does not carry on just before it normal termination.  
            // This stops the button from displaying a flicker between up and down states before it can update.
            Storyboard sb = RpMouseUpAnimation;
            sb.Stop();

            UpdateGraphicState();
            UpdateTextBrush();
        }

        ///<summary>
        /// Gets or sets if this button should repeat when clicked and held.
        ///</summary>
        public virtual bool RpIsRepeatButton
        {
            get;
            set;
        }

        public Storyboard RpMouseDownAnimation
        {
            get
            {
                Storyboard sb = (Storyboard)GetValue(RpMouseDownAnimationProperty);
                if (sb == null)
                {
                    DoubleAnimation fadeImageIn = new DoubleAnimation(1.0, TimeSpan.FromSeconds(0));
                    Storyboard.SetTarget(fadeImageIn, _down);
                    Storyboard.SetTargetProperty(fadeImageIn, new PropertyPath(UIElement.OpacityProperty));

                    DoubleAnimation fadeImageOut = new DoubleAnimation(0, TimeSpan.FromSeconds(0));
                    Storyboard.SetTarget(fadeImageOut, _up);
                    Storyboard.SetTargetProperty(fadeImageOut, new PropertyPath(UIElement.OpacityProperty));

                    sb = new Storyboard() {Children = {fadeImageIn, fadeImageOut}};
                    sb.Completed += MouseDownAnimation_Completed;

                    SetValue(RpMouseDownAnimationProperty, sb);
                }
                return sb;
            }
            set
            {
                Storyboard sb = (Storyboard)GetValue(RpMouseDownAnimationProperty);
                if (sb != null)
                {
                    sb.Completed -= MouseDownAnimation_Completed;
                }
                sb = value;
                SetValue(RpMouseDownAnimationProperty, sb);

                if (value == null)
                {
                    return;
                }

                sb.Completed += MouseDownAnimation_Completed;
            }
        }

        public Storyboard RpMouseUpAnimation
        {
            get
            {
                Storyboard sb = (Storyboard)GetValue(RpMouseUpAnimationProperty);
                if (sb == null)
                {
                    DoubleAnimation fadeImageOut = new DoubleAnimation(1.0, TimeSpan.FromSeconds(0));
                    Storyboard.SetTarget(fadeImageOut, _up);
                    Storyboard.SetTargetProperty(fadeImageOut, new PropertyPath(UIElement.OpacityProperty));

                    DoubleAnimation fadeImageIn = new DoubleAnimation(0, TimeSpan.FromSeconds(0));
                    Storyboard.SetTarget(fadeImageIn, _down);
                    Storyboard.SetTargetProperty(fadeImageIn, new PropertyPath(UIElement.OpacityProperty));

                    sb = new Storyboard() {Children = {fadeImageOut, fadeImageIn}};
                    sb.Completed += MouseUpAnimation_Completed;

                    SetValue(RpMouseUpAnimationProperty, sb);
                }
                return sb;
            }
            set
            {
                Storyboard sb = (Storyboard)GetValue(RpMouseUpAnimationProperty);
                if (sb != null)
                {
                    sb.Completed -= MouseUpAnimation_Completed;
                }
                sb = value;
                SetValue(RpMouseUpAnimationProperty, sb);

                if (value == null)
                {
                    return;
                }

                sb.Completed += MouseUpAnimation_Completed;
            }
        }

        #region IRpText Members
        
        private static void TextTagPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RpButton button = source as RpButton;
            if (button != null)
            {
                button.TextTagChanged((string)e.NewValue);
            }
        }

        protected virtual void TextTagChanged(string tag)
        {
            _text.RpTextTag = tag;
        }

        public string RpTextTag
        {
            get { return (string)GetValue(TextTagProperty); }
            set { SetValue(TextTagProperty, value); }
        }

        private static void FontTagPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RpButton button = source as RpButton;
            if (button != null)
            {
                button.FontTagChanged((string)e.NewValue);
            }
        }

        protected virtual void FontTagChanged(string tag)
        {
            _text.RpFontTag = tag;
        }

        public string RpFontTag
        {
            get { return (string)GetValue(FontTagProperty); }
            set { SetValue(FontTagProperty, value); }
        }

        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        public string TextLanguage
        {
            get { return (string)GetValue(TextLanguageProperty); }
            set { SetValue(TextLanguageProperty, value); }
        }

        private static void TextLanguageChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RpButton instance = source as RpButton;
            if (instance != null)
            {
                instance.TextTagChanged(instance.RpTextTag);
                instance.FontTagChanged(instance.RpFontTag);
            }
        }

        #endregion
        #region IRpButtonGraphics Members

        public string RpGraphicTag
        {
            get { return (string)GetValue(GraphicTagProperty); }
            set { SetValue(GraphicTagProperty, value); }
        }

        ///<summary>
        /// When implemented, this property defines the selected state of the button for graphic display.
        ///</summary>
        public virtual bool RpIsSelected
        {
            get { return false; }
            set { return; }
        }

        ///<summary>
        /// Indicates if this button should be shown as hilighted.
        ///</summary>
        public virtual bool RpIsHilighted
        {
            get;
            set;
        }

        #endregion

        #region IRpButtonGraphics Members

        static private void OnRpGraphicPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            RpButton button = (RpButton)source;
            Image graphic = null;

            // Remove the old graphic, if any, from the container list.
            foreach (UIElement element in button._container.Children)
            {
                if (element is Image && ((Image)element).Name.Equals("RpGraphic"))
                {
                    graphic = element as Image;
                    break;
                }
            }
            if (graphic != null)
            {
                button._container.Children.Remove(graphic);
            }

            // Add this new graphic, if set, to the container list.
            graphic = e.NewValue as Image;
            if (graphic != null)
            {
                graphic.Name = "RpGraphic";
                button._container.Children.Add(graphic);
            }
        }

        public Image RpGraphic
        {
            get { return (Image)GetValue(RpGraphicProperty); }
            set { SetValue(RpGraphicProperty, value); }
        }
        #endregion

        #region IRpButtonGraphics2 Members

        public VerticalAlignment RpVerticalTextLocation
        {
            get { return (VerticalAlignment)GetValue(RpVerticalTextLocationProperty); }
            set { SetValue(RpVerticalTextLocationProperty, value); }
        }

        public HorizontalAlignment RpHorizontalTextLocation
        {
            get { return (HorizontalAlignment)GetValue(RpHorizontalTextLocationProperty); }
            set { SetValue(RpHorizontalTextLocationProperty, value); }
        }

        public Thickness RpTextMargin
        {
            get { return (Thickness)GetValue(RpTextMarginProperty); }
            set
            {
                SetValue(RpTextMarginProperty, value);
                _text.Margin = value;
            }
        }

        public Brush RpTextDownBrush
        {
            get { return (Brush)GetValue(RpTextDownBrushProperty); }
            set { SetValue(RpTextDownBrushProperty, value); }
        }

        public Brush RpTextDisabledBrush
        {
            get { return (Brush)GetValue(RpTextDisabledBrushProperty); }
            set { SetValue(RpTextDisabledBrushProperty, value); }
        }
        #endregion

        #region Accessability

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RpButtonAutomationPeer(this);
        }

        public class RpButtonAutomationPeer : ButtonAutomationPeer
        {
            public RpButtonAutomationPeer(RpButton owner) : base(owner)
            {
                if (owner == null)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            public override object GetPattern(PatternInterface patternInterface)
            {
                if (patternInterface == PatternInterface.Invoke)
                {
                    return this;
                }
                return base.GetPattern(patternInterface);
            }

            protected override string GetClassNameCore()
            {
                return "RpButton";
            }

            protected override AutomationControlType GetAutomationControlTypeCore()
            {
                return AutomationControlType.Custom;
            }

            private RpButton MyOwner
            {
                get { return (RpButton)Owner; }
            }

            #region Invoke
            public void Invoke()
            {
                RoutedEventArgs eventArgs = new RoutedEventArgs(ButtonBase.ClickEvent);
                MyOwner.RaiseEvent(eventArgs);
                MyOwner.Command.Execute(MyOwner.CommandParameter);
            }
            #endregion
        }
        #endregion

    }
}
