/*
 * A WPF button that carries its look as dependency properties, and can also act as an
 * auto-repeating button. The look covers colour keys, gradients and corner radius, plus the sizes,
 * margins and alignment of an image, a text and a path geometry. Setting TextToImagePosition moves
 * the text to one cell of a three-by-three grid through private row, column and size properties.
 * When IsRepeatButton is true, a mouse press starts a DispatcherTimer that waits RepeatDelay and
 * then raises a click on every tick, shortening RepeatInterval each time if IsAccelerateOn is set.
 * Releasing the mouse, disabling the control or calling StopRepeat ends the timer and puts back
 * the RepeatInterval captured at the press.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System.IO;

namespace Velneto.RetailPlatform.Gui.WPF
{
	/// <summary>
	/// Interaction logic for RpButtonSI.xaml
	/// </summary>
	public partial class RpButtonSI : Button
	{
	    /// <summary>
	    /// Static, so one instance is shared by all buttons; each constructor call replaces it with
	    /// a new helper for the same name.
	    /// </summary>
	    private static LoggingHelper _log;
	    public RpButtonSI()
		{
		    _log = new LoggingHelper("RpButtonSI");
			this.InitializeComponent();
            // Watches the enabled state so that a timer started by a press is stopped as soon as
            // the button is disabled.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(IsEnabledChanged_Event);
		}
        //
        // dependency: AutomationName
        //
        public static readonly DependencyProperty AutomationNameProperty = DependencyProperty.Register("AutomationName", typeof(string), typeof(RpButtonSI), new UIPropertyMetadata(""));
        /// <summary>
        /// Defaults to an empty string rather than null, unlike the key properties below.
        /// </summary>
        public string AutomationName
        {   
            get { return (string)GetValue(AutomationNameProperty); }
            set { SetValue(AutomationNameProperty, value); }
        }

        /// <summary>
        /// Acts only when the new value is false and a timer exists; becoming enabled again does
        /// not restart repeating, a new press is needed for that.
        /// </summary>
        private void IsEnabledChanged_Event(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!((bool)e.NewValue) && _repeatTimer != null)
            {
                StopRepeat();
            }
        }

		#region Misc

		//
		// dependency: base color key
		//
		public static readonly DependencyProperty ColorKeyProperty =	DependencyProperty.Register("ColorKey",	typeof(string), typeof(RpButtonSI),	new UIPropertyMetadata(null));
		/// <summary>
		/// Key naming the base colour; null by default, as are the border colour, image and text
		/// keys.
		/// </summary>
		public string ColorKey
		{
			get { return (string)GetValue(ColorKeyProperty); }
			set	{ SetValue(ColorKeyProperty, value); }
        }
		//
		// dependency: borderColor key
		//
		public static readonly DependencyProperty BorderColorKeyProperty =	DependencyProperty.Register("BorderColorKey",	typeof(string),	typeof(RpButtonSI),	new UIPropertyMetadata(null));
		public string BorderColorKey
		{
			get { return (string)GetValue(BorderColorKeyProperty); }
			set	{ SetValue(BorderColorKeyProperty, value); }
		}
		//
		// dependency: CornerRadius
		//
		public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius",	typeof(CornerRadius), typeof(RpButtonSI), new UIPropertyMetadata(new CornerRadius(4)));
		/// <summary>
		/// Defaults to a radius of 4 on every corner.
		/// </summary>
		public CornerRadius CornerRadius
		{
			get { return (CornerRadius)GetValue(CornerRadiusProperty); }
			set	{ SetValue(CornerRadiusProperty, value); }
		}
        //
        // dependency: linear gradient background
        //
        public static readonly DependencyProperty LinearGradientProperty = DependencyProperty.Register("LinearGradient", typeof(LinearGradientBrush), typeof(RpButtonSI), new UIPropertyMetadata(null));
        public LinearGradientBrush LinearGradient
        {
            get { return (LinearGradientBrush)GetValue(LinearGradientProperty); }
            set { SetValue(LinearGradientProperty, value); }
        }
        //
        // dependency: radial gradient background
        //
        public static readonly DependencyProperty RadialGradientProperty = DependencyProperty.Register("RadialGradient", typeof(RadialGradientBrush), typeof(RpButtonSI), new UIPropertyMetadata(null));
        public RadialGradientBrush RadialGradient
        {
            get { return (RadialGradientBrush)GetValue(RadialGradientProperty); }
            set { SetValue(RadialGradientProperty, value); }
        }
		//
		// dependency: isTabButton
		//
		public static readonly DependencyProperty IsTabButtonProperty =	DependencyProperty.Register("IsTabButton", typeof(bool), typeof(RpButtonSI), new UIPropertyMetadata(false));
		public bool IsTabButton
		{
			get { return (bool)	GetValue(IsTabButtonProperty); }
			set { SetValue(IsTabButtonProperty,	value);	}
        }
        //
        // dependency: isSelected
        //
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(RpButtonSI), new UIPropertyMetadata(false));
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
		//
		// dependency: FirstColWidth
		//
		public static readonly DependencyProperty FirstColWidthProperty = DependencyProperty.Register("FirstColWidth",typeof(GridLength),typeof(RpButtonSI),new UIPropertyMetadata(GridLength.Auto));
		/// <summary>
		/// Private wrapper; in this class it is set only by PositionTextInGrid and only to Auto,
		/// which is also the registered default. The other three grid sizes follow the same
		/// pattern.
		/// </summary>
		private GridLength FirstColWidth
		{
			get { return (GridLength)GetValue(FirstColWidthProperty); }
			set { SetValue(FirstColWidthProperty, value); }
		}
		//
		// dependency: ThirdColWidth
		//
		public static readonly DependencyProperty ThirdColWidthProperty = DependencyProperty.Register("ThirdColWidth",typeof(GridLength),typeof(RpButtonSI),new UIPropertyMetadata(GridLength.Auto));
		private GridLength ThirdColWidth
		{
			get { return (GridLength)GetValue(ThirdColWidthProperty); }
			set { SetValue(ThirdColWidthProperty, value); }
		}
		//
		// dependency: FirstRowHeight
		//
		public static readonly DependencyProperty FirstRowHeightProperty = DependencyProperty.Register("FirstRowHeight",typeof(GridLength),typeof(RpButtonSI),new UIPropertyMetadata(GridLength.Auto));
		private GridLength FirstRowHeight
		{
			get { return (GridLength)GetValue(FirstRowHeightProperty); }
			set { SetValue(FirstRowHeightProperty, value); }
		}
		//
		// dependency: ThirdRowHeight
		//
		public static readonly DependencyProperty ThirdRowHeightProperty = DependencyProperty.Register("ThirdRowHeight",typeof(GridLength),typeof(RpButtonSI),new UIPropertyMetadata(GridLength.Auto));
		private GridLength ThirdRowHeight
		{
			get { return (GridLength)GetValue(ThirdRowHeightProperty); }
			set { SetValue(ThirdRowHeightProperty, value); }
		}
		#endregion
		#region Image
		//
		// dependency: Image key
		//
		public static readonly DependencyProperty ImageKeyProperty = DependencyProperty.Register("ImageKey",typeof(string),typeof(RpButtonSI), new UIPropertyMetadata(null));
		public string ImageKey
		{
			get { return (string)GetValue(ImageKeyProperty); }
			set { SetValue(ImageKeyProperty, value); }
		}
		//
		// dependency: ImageMargin
		//
		public static readonly DependencyProperty ImageMarginProperty =	DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(RpButtonSI), new UIPropertyMetadata(new Thickness(2)));
		/// <summary>
		/// Defaults to 2 on every side, the same default as PathMargin.
		/// </summary>
		public Thickness ImageMargin
		{
			get { return (Thickness)GetValue(ImageMarginProperty); }
			set { SetValue(ImageMarginProperty,	value);	}
		}
		//
		// dependency: ImageWidth
		//
		public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",typeof(double),typeof(RpButtonSI), new UIPropertyMetadata(double.NaN));
		/// <summary>
		/// NaN is the value WPF uses for an automatic Width or Height; the text and path sizes
		/// default to it as well.
		/// </summary>
		public double ImageWidth
		{
			get { return (double)GetValue(ImageWidthProperty); }
			set { SetValue(ImageWidthProperty, value); }
		}
		//
		// dependency: ImageHeight
		//
		public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",typeof(double),typeof(RpButtonSI), new UIPropertyMetadata(double.NaN));
		public double ImageHeight
		{
			get { return (double)GetValue(ImageHeightProperty); }
			set { SetValue(ImageHeightProperty, value); }
		}
		#endregion
		#region Text
		//
		// dependency: Text key
		//
		public static readonly DependencyProperty TextKeyProperty =	DependencyProperty.Register("TextKey", typeof(string), typeof(RpButtonSI), new UIPropertyMetadata(null));
		/// <summary>
		/// Also read by OnMouseUp: a release is logged only when this key is non-null.
		/// </summary>
		public string TextKey
		{
			get { return (string)GetValue(TextKeyProperty); }
			set	{ SetValue(TextKeyProperty, value); }
		}
		//
		// dependency: TextAlign
		//
		public static readonly DependencyProperty TextAlignHorizontalProperty =	DependencyProperty.Register("TextAlignHorizontal", typeof(HorizontalAlignment), typeof(RpButtonSI),	new UIPropertyMetadata(HorizontalAlignment.Center));
		public HorizontalAlignment TextAlignHorizontal
		{
			get { return (HorizontalAlignment)GetValue(TextAlignHorizontalProperty); }
			set	{ SetValue(TextAlignHorizontalProperty,	value);	}
		}
		//
		// dependency: TextAlignVertical
		//
		public static readonly DependencyProperty TextAlignVerticalProperty = DependencyProperty.Register("TextAlignVertical", typeof(VerticalAlignment), typeof(RpButtonSI), new FrameworkPropertyMetadata(VerticalAlignment.Center));
		public VerticalAlignment TextAlignVertical
		{
			get { return (VerticalAlignment)GetValue(TextAlignVerticalProperty); }
			set { SetValue(TextAlignVerticalProperty, value); }
		}
		//
		// dependency: TextMargin
		//
		public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register("TextMargin", typeof(Thickness), typeof(RpButtonSI), new UIPropertyMetadata(new Thickness()));
		public Thickness TextMargin
		{
			get { return (Thickness)GetValue(TextMarginProperty); }
			set { SetValue(TextMarginProperty, value); }
		}
		//
		// dependency: TextColor key
		//
		public static readonly DependencyProperty TextColorKeyProperty = DependencyProperty.Register("TextColorKey", typeof(string), typeof(RpButtonSI), new UIPropertyMetadata("Black"));
		/// <summary>
		/// Defaults to the key "Black", while PathColorKey defaults to "White".
		/// </summary>
		public string TextColorKey
		{
			get { return (string)GetValue(TextColorKeyProperty); }
			set { SetValue(TextColorKeyProperty, value); }
		}
		//
		// dependency: TextWrap
		//
        public static readonly DependencyProperty TextWrapProperty = DependencyProperty.Register("TextWrap", typeof(TextWrapping), typeof(RpButtonSI), new UIPropertyMetadata(TextWrapping.NoWrap));
		public TextWrapping TextWrap
		{
			get { return (TextWrapping)GetValue(TextWrapProperty); }
			set { SetValue(TextWrapProperty, value); }
		}
		//
		// dependency: TextCategory
		//
        public static readonly DependencyProperty TextCategoryProperty = DependencyProperty.Register("TextCategoryEnum", typeof(TextCategory), typeof(RpButtonSI), new UIPropertyMetadata(TextCategory.Normal));
        /// <summary>
        /// Registered under the name TextCategoryEnum so the registered name matches this wrapper,
        /// even though the field is called TextCategoryProperty.
        /// </summary>
        public TextCategory TextCategoryEnum
		{
			get { return (TextCategory)GetValue(TextCategoryProperty); }
			set { SetValue(TextCategoryProperty, value); }
        }
        //
        // dependency: TextWeight
        //
        public static readonly DependencyProperty TextWeightProperty = DependencyProperty.Register("TextWeight", typeof(FontWeight), typeof(RpButtonSI), new UIPropertyMetadata(FontWeights.Normal));
        public FontWeight TextWeight
        {
            get { return (FontWeight)GetValue(TextWeightProperty); }
            set { SetValue(TextWeightProperty, value); }
        }
        //
        // dependency: TextStyle
        //
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(FontStyle), typeof(RpButtonSI), new UIPropertyMetadata(FontStyles.Normal));
        public FontStyle TextStyle
        {
            get { return (FontStyle)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }
		//
		// dependency: TextTrimming
		//
        public static readonly DependencyProperty TextTrimmingProperty = DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(RpButtonSI), new UIPropertyMetadata(TextTrimming.None));
		public TextTrimming TextTrimming
		{
			get { return (TextTrimming)GetValue(TextTrimmingProperty); }
			set { SetValue(TextTrimmingProperty, value); }
		}
		//
		// dependency: TextWidth
		//
		public static readonly DependencyProperty TextWidthProperty = DependencyProperty.Register("TextWidth", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
		/// <summary>
		/// LengthConverter lets XAML give this as "Auto" (stored as NaN) or with a unit such as px,
		/// in, cm or pt; TextHeight has the same converter.
		/// </summary>
		[TypeConverter(typeof(LengthConverter))]
		public double TextWidth
		{
			get { return (double)GetValue(TextWidthProperty); }
			set { SetValue(TextWidthProperty, value); }
		}
		//
		// dependency: TextHeight
		//
		public static readonly DependencyProperty TextHeightProperty = DependencyProperty.Register("TextHeight", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
		[TypeConverter(typeof(LengthConverter))]
		public double TextHeight
		{
			get { return (double)GetValue(TextHeightProperty); }
			set { SetValue(TextHeightProperty, value); }
		}
		//
		// dependency: TextMaxWidth
		//
		public static readonly DependencyProperty TextMaxWidthProperty = DependencyProperty.Register("TextMaxWidth", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
		public double TextMaxWidth
		{
			get { return (double)GetValue(TextMaxWidthProperty); }
			set { SetValue(TextMaxWidthProperty, value); }
		}
		//
		// dependency: TextMaxHeight
		//
		public static readonly DependencyProperty TextMaxHeightProperty = DependencyProperty.Register("TextMaxHeight", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
		public double TextMaxHeight
		{
			get { return (double)GetValue(TextMaxHeightProperty); }
			set { SetValue(TextMaxHeightProperty, value); }
		}
		//
		// dependency: TextJustify
		//
		public static readonly DependencyProperty TextJustifyProperty = DependencyProperty.Register("TextJustify", typeof(TextAlignment), typeof(RpButtonSI), new UIPropertyMetadata(TextAlignment.Center));
		/// <summary>
		/// A TextAlignment, which aligns the lines inside the text, unlike TextAlignHorizontal,
		/// which is a HorizontalAlignment for placing the text element itself.
		/// </summary>
		public TextAlignment TextJustify
		{
			get { return (TextAlignment)GetValue(TextJustifyProperty); }
			set { SetValue(TextJustifyProperty, value); }
		}
		//
		// dependency: TextRow
		//
		public static readonly DependencyProperty TextRowProperty = DependencyProperty.Register("TextRow", typeof(int), typeof(RpButtonSI), new UIPropertyMetadata(2));
		/// <summary>
		/// Defaults to row 2 and, with TextColumn, column 1: the Bottom cell, which matches the
		/// default Position.
		/// </summary>
		private int TextRow
		{
			get { return (int)GetValue(TextRowProperty); }
			set { SetValue(TextRowProperty, value); }
		}
		//
		// dependency: TextColumn
		//
		public static readonly DependencyProperty TextColumnProperty = DependencyProperty.Register("TextColumn", typeof(int), typeof(RpButtonSI), new UIPropertyMetadata(1));
		private int TextColumn
		{
			get { return (int)GetValue(TextColumnProperty); }
			set { SetValue(TextColumnProperty, value); }
		}
		//
		// dependency: Position
		//
		public enum Position
		{
			/// <summary>
			/// Bottom is the first member, so default(Position) and the initial _textPosition are
			/// Bottom.
			/// </summary>
			Bottom,
			Left,
			Center,
			Right,
			Top
        }

        private Position _textPosition = default(Position);
        /// <summary>
        /// A plain CLR property backed by a field, not a dependency property, so it cannot be the
        /// target of a binding or style setter. Every set, even to the current value, re-runs
        /// PositionTextInGrid.
        /// </summary>
        public Position TextToImagePosition
        {
            get { return _textPosition; }
            set
            {
                _textPosition = value;
                PositionTextInGrid();
            }
		}
		#endregion
		#region Path
		//
		// dependency: PathData
		//
		public static readonly DependencyProperty PathDataProperty =	DependencyProperty.Register("PathData",	typeof(Geometry), typeof(RpButtonSI), new UIPropertyMetadata(null));
		public Geometry	PathData
		{
			get { return (Geometry)	GetValue(PathDataProperty);	}
			set	{ SetValue(PathDataProperty, value); }
		}

        //
        // dependency: PathLinearGradientData
        //
        public static readonly DependencyProperty PathLinearGradientDataProperty = DependencyProperty.Register("PathLinearGradientData", typeof(Geometry), typeof(RpButtonSI), new UIPropertyMetadata(null));
        public Geometry PathLinearGradientData
        {
            get { return (Geometry)GetValue(PathLinearGradientDataProperty); }
            set { SetValue(PathLinearGradientDataProperty, value); }
        }

        //
        // dependency: PathLinearGradient
        //
        public static readonly DependencyProperty PathLinearGradientProperty = DependencyProperty.Register("PathLinearGradient", typeof(LinearGradientBrush), typeof(RpButtonSI), new UIPropertyMetadata(null));
        public LinearGradientBrush PathLinearGradient
        {
            get { return (LinearGradientBrush)GetValue(PathLinearGradientProperty); }
            set { SetValue(PathLinearGradientProperty, value); }
        }

        //
        // dependency: PathWidth
        //
        public static readonly DependencyProperty PathWidthProperty = DependencyProperty.Register("PathWidth", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
        public double PathWidth
        {
            get { return (double)GetValue(PathWidthProperty); }
            set { SetValue(PathWidthProperty, value); }
        }
        //
        // dependency: PathHeight
        //
        public static readonly DependencyProperty PathHeightProperty = DependencyProperty.Register("PathHeight", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(Double.NaN));
        public double PathHeight
        {
            get { return (double)GetValue(PathHeightProperty); }
            set { SetValue(PathHeightProperty, value); }
        }
        //
        // dependency: PathThickness
        //
        public static readonly DependencyProperty PathThicknessProperty = DependencyProperty.Register("PathThickness", typeof(double), typeof(RpButtonSI), new UIPropertyMetadata(0.0));
        /// <summary>
        /// The literal is 0.0 and not 0 because the registered default must be a double; an int
        /// default would make the registration throw.
        /// </summary>
        public double PathThickness
        {
            get { return (double)GetValue(PathThicknessProperty); }
            set { SetValue(PathThicknessProperty, value); }
        }
        //
        // dependency: PathStretch
        //
        public static readonly DependencyProperty PathStretchProperty = DependencyProperty.Register("PathStretch", typeof(Stretch), typeof(RpButtonSI), new UIPropertyMetadata(Stretch.Fill));
        /// <summary>
        /// Defaults to Fill, so the geometry is scaled to its box unless told otherwise.
        /// </summary>
        public Stretch PathStretch
        {
            get { return (Stretch)GetValue(PathStretchProperty); }
            set { SetValue(PathStretchProperty, value); }
        }
		//
		// dependency: PathColorKey
		//
		public static readonly DependencyProperty PathColorKeyProperty = DependencyProperty.Register("PathColorKey",typeof(string),typeof(RpButtonSI), new UIPropertyMetadata("White"));
		public string PathColorKey
		{
			get { return (string)GetValue(PathColorKeyProperty); }
			set { SetValue(PathColorKeyProperty, value); }
        }

        //
        // dependency: PathMargin
        //
        public static readonly DependencyProperty PathMarginProperty = DependencyProperty.Register("PathMargin", typeof(Thickness), typeof(RpButtonSI), new UIPropertyMetadata(new Thickness(2)));
        public Thickness PathMargin
        {
            get { return (Thickness)GetValue(PathMarginProperty); }
            set { SetValue(PathMarginProperty, value); }
        }

        //
        // dependency: PathAlignHorizontal
        //
        public static readonly DependencyProperty PathAlignHorizontalProperty = DependencyProperty.Register("PathAlignHorizontal", typeof(HorizontalAlignment), typeof(RpButtonSI), new UIPropertyMetadata(HorizontalAlignment.Stretch));
        /// <summary>
        /// Defaults to Stretch, so the path fills the available width.
        /// </summary>
        public HorizontalAlignment PathAlignHorizontal
        {
            get { return (HorizontalAlignment)GetValue(PathAlignHorizontalProperty); }
            set { SetValue(PathAlignHorizontalProperty, value); }
        }
		#endregion
		#region IsRepeat
		/// <summary>
		/// True if you want it to be the EH Repeat Button.  Default is false.
		/// </summary>
		public static readonly DependencyProperty IsRepeatButtonProperty =	DependencyProperty.Register("IsRepeatButton", typeof(bool), typeof(RpButtonSI), new UIPropertyMetadata(false));
        /// <summary>
        /// Read on each press and release; when false, a press goes straight to the base button
        /// handling.
        /// </summary>
        public bool IsRepeatButton
		{
			get { return (bool)GetValue(IsRepeatButtonProperty); }
			set { SetValue(IsRepeatButtonProperty, value); }
		}

		/// <summary>
		/// Holds RepeatInterval as it was at the latest press, so acceleration during one hold does
		/// not carry into the next. It is overwritten before any timer exists, so StopRepeat never
		/// copies back its initial 250.
		/// </summary>
		private int _backupInterval = 250;
		/// <summary>
		/// Non-null only while a repeat is running; StopRepeat, the tick handler and the
		/// enabled-change handler all treat null as not repeating.
		/// </summary>
		private DispatcherTimer _repeatTimer;

		/// <summary>
		/// Runs for any mouse button, so any button pressed on a repeat button starts the timer.
		/// </summary>
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{

			if (IsRepeatButton)
			{
				if (this.IsEnabled)
				{
					// Clears any timer left from an earlier press, so only one tick handler is
					// ever attached and RepeatInterval is restored before it is captured on the
					// next line.
					StopRepeat();
					_backupInterval = RepeatInterval;
					_repeatTimer = new DispatcherTimer(DispatcherPriority.Normal);
					// The first tick comes after RepeatDelay (1000 ms by default); the tick
					// handler then switches the timer to RepeatInterval.
					_repeatTimer.Interval = TimeSpan.FromMilliseconds(RepeatDelay);
					_repeatTimer.Tick += _repeatTimer_Tick;
					_repeatTimer.Start();
				}
				else
				{
					// A press on a disabled repeat button only stops whatever timer may still run.
					StopRepeat();
				}
			}
			// Base handling runs for every press, repeating or not, after the timer has been set
			// up.
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (this.TextKey != null)
			{
				// Logged on release, both for plain and repeat buttons, but only when a TextKey is
				// set.
				_log.LogInfo("Button Pressed : {0} Repeating?: {1}.", this.TextKey, IsRepeatButton);
			}
			if (IsRepeatButton)
			{
				// Ends repeating on release; the clicks raised by earlier ticks have already
				// fired.
				StopRepeat();
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Stop repeat feature if it is on or this is a repeat button.
		/// </summary>
		public void StopRepeat()
		{
			// Does nothing when no timer runs, so it may be called any number of times.
			if (_repeatTimer != null)
			{
				_repeatTimer.Stop();
				// Detaching the handler and dropping the reference means that an old timer can no
				// longer call OnClick once a new press creates its own timer.
				_repeatTimer.Tick -= _repeatTimer_Tick;
				_repeatTimer = null;
				// Undoes any acceleration by restoring the interval captured at the press.
				RepeatInterval = _backupInterval;
			}
		}

		void _repeatTimer_Tick(object sender, EventArgs e)
		{
			// Returns without clicking once the timer reference has been cleared.
			if (_repeatTimer == null)
			{
				return;
			}
			// Read on every tick, so switching it during a hold takes effect at the next tick.
			if (IsAccelerateOn)
			{
				// With RepeatInterval 333 and AccelerateStep 4, the interval falls by 4 each tick:
				// 329, 325 and so on, reaching 5 after 82 ticks. At 5 the test 5 > 5 fails, so the
				// next tick sets 1, where it stays. A step of 0 leaves the interval unchanged.
				if (RepeatInterval > (AccelerateStep + 1))
				{
					RepeatInterval -= AccelerateStep;
				}
				else if (RepeatInterval > 1)
				{
					RepeatInterval = 1;
				}
			}
			// The new interval applies from the next tick on; the click for this tick fires at
			// once.
			_repeatTimer.Interval = TimeSpan.FromMilliseconds(RepeatInterval);
			// Raises the button's click as if it had been pressed, on the dispatcher thread that
			// the DispatcherTimer runs on.
			OnClick();
		}

		/// <summary>
		/// Gets the wait delay time in ms before the first click.  Default is 1000ms.
		/// </summary>
		public static readonly DependencyProperty RepeatDelayProperty =	DependencyProperty.Register("RepeatDelay", typeof(int), typeof(RpButtonSI), new UIPropertyMetadata(1000));
		/// <summary>
		/// Not clamped like RepeatInterval; the value goes straight into the timer's first
		/// interval.
		/// </summary>
		public int RepeatDelay
		{
			get { return (int)GetValue(RepeatDelayProperty); }
			set { SetValue(RepeatDelayProperty, value); }
		}

		/// <summary>
		/// Gets the elapsed time in ms after the delay time before each click.  Default is 333ms.
		/// </summary>
		public static readonly DependencyProperty RepeatIntervalProperty = DependencyProperty.Register("RepeatInterval", typeof(int), typeof(RpButtonSI), new UIPropertyMetadata(333));
		/// <summary>
		/// The setter raises values below 1 to 1, so the tick handler never sets a zero interval.
		/// XAML and bindings call SetValue directly and bypass this clamp; only code using this
		/// wrapper gets it.
		/// </summary>
		public int RepeatInterval
		{
			get { return (int)GetValue(RepeatIntervalProperty); }
			set
			{
				if (value < 1)
				{
					SetValue(RepeatIntervalProperty, 1);
                    return;
				}
				else
				{
					SetValue(RepeatIntervalProperty, value);
				}
			}
		}

		/// <summary>
		/// The Acclerate Feature allows you to press a button and hold it down, and clicks will be auto generated at variable speeds.
		/// </summary>
		public static readonly DependencyProperty IsAccelerateOnProperty =	DependencyProperty.Register("IsAccelerateOn", typeof(bool), typeof(RpButtonSI), new UIPropertyMetadata(false));
		public bool IsAccelerateOn
		{
			get { return (bool)GetValue(IsAccelerateOnProperty); }
			set { SetValue(IsAccelerateOnProperty, value); }
		}

		/// <summary>
		/// Gets the acceleration in ms.  The larger the step is, the faster the acceleration.  Default is 4ms.
		/// </summary>
		public static readonly DependencyProperty AccelerateStepProperty = DependencyProperty.Register("AccelerateStep", typeof(int), typeof(RpButtonSI), new UIPropertyMetadata(4));
		/// <summary>
		/// Taken off RepeatInterval on each accelerated tick, until the interval would fall to the
		/// step plus one or below.
		/// </summary>
		public int AccelerateStep
		{
			get { return (int)GetValue(AccelerateStepProperty);	}
			set	{ SetValue(AccelerateStepProperty, value); }
		}
        #endregion
        #region PositionText

        /// <summary>
        /// Position the text in the grid depending on the TextPosition set value.
        /// </summary>
        private void PositionTextInGrid()
        {
            // The row and column indexes address a three-by-three grid: 0 is top or left, 1 the
            // middle and 2 bottom or right. Each case only resets some sizes to Auto.
            switch (this._textPosition)
            {
                case Position.Bottom:
                    this.TextColumn = 1;
                    this.TextRow = 2;
                    this.FirstRowHeight = GridLength.Auto;
                    this.FirstColWidth = GridLength.Auto;
                    this.ThirdColWidth = GridLength.Auto;
                    break;

                // Center moves only the cell and resets no row or column size.
                case Position.Center:
                    this.TextColumn = 1;
                    this.TextRow = 1;
                    break;

                case Position.Left:
                    this.TextColumn = 0;
                    this.TextRow = 1;
                    this.FirstRowHeight = GridLength.Auto;
                    this.ThirdRowHeight = GridLength.Auto;
                    this.ThirdColWidth = GridLength.Auto;
                    break;

                case Position.Right:
                    this.TextColumn = 2;
                    this.TextRow = 1;
                    this.FirstRowHeight = GridLength.Auto;
                    this.ThirdRowHeight = GridLength.Auto;
                    this.FirstColWidth = GridLength.Auto;
                    break;

                case Position.Top:
                    this.TextColumn = 1;
                    this.TextRow = 0;
                    this.ThirdRowHeight = GridLength.Auto;
                    this.FirstColWidth = GridLength.Auto;
                    this.ThirdColWidth = GridLength.Auto;
                    break;

                // Reached only for values outside the five named members, such as a cast integer,
                // and does the same as Bottom.
                default:
                    this.TextColumn = 1;
                    this.TextRow = 2;
                    this.FirstRowHeight = GridLength.Auto;
                    this.FirstColWidth = GridLength.Auto;
                    this.ThirdColWidth = GridLength.Auto;
                    break;
            }
        }
        #endregion
	}
}
