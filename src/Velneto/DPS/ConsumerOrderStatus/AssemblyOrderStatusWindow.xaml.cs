/*
 * Code-behind for a full-screen window that switches between an idle image and an order-status
 * view, and shows or hides a system alarm. The first non-null DataContext that is an
 * IOrderStatusController gets a one-way binding to the window's SystemAlarmEnabled property, and
 * the window subscribes to its ShowOrderStatusChanged event. Alarm changes fade SystemAlarmGrid in
 * or out. Show/hide events slide the two margin properties in opposite directions. Each visual
 * handler first re-posts itself to the window's dispatcher when called from another thread.
 * Unloaded detaches from the controller.
 */
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Velneto.DPS.ConsumerOrderStatus
{
	/// <summary>
	/// Interaction logic for AssemblyOrderStatus.xaml
	/// </summary>
	public partial class AssemblyOrderStatusWindow
	{
		private LoggingHelper _logger = new LoggingHelper(nameof(AssemblyOrderStatusWindow));

		/// <summary>
		/// Added to LogoGrid's right margin when the alarm appears and subtracted again once the
		/// hide fade finishes, e.g. a right margin of 20 becomes 70 and returns to 20.
		/// </summary>
		private readonly double LOGO_MOVE_OFFSET = 50.0;
		/// <summary>
		/// Passed as the fade duration for both showing and hiding the alarm grid.
		/// </summary>
		private readonly double LOGO_SHOW_DURATION = 250.0;

		//animation
		private readonly double ANIMATION_TIME = 1000.0; //animation time in milliseconds
		private readonly EasingMode EASE_MODE = EasingMode.EaseInOut;
		/// <summary>
		/// BackEase amplitude, which sets how far the slide overshoots before settling.
		/// </summary>
		private readonly double ANIMATION_AMPLITUDE = 0.3;

		/// <summary>
		/// TOP_MARGIN shifts an element 1080 units above its slot, BOTTOM_MARGIN shifts it the same
		/// distance below, and SHOW_MARGIN leaves it in place.
		/// </summary>
		private Thickness TOP_MARGIN = new Thickness(0.0, -1080.0, 0.0, 1080.0);
		private Thickness SHOW_MARGIN = new Thickness(0.0);
		private Thickness BOTTOM_MARGIN = new Thickness(0.0, 1080.0, 0.0, -1080.0);
		/// <summary>
		/// Both animations are reused; ShowOrderStatus rewrites their From, To, duration and easing
		/// on every call.
		/// </summary>
		private ThicknessAnimation _upperAnimation = new ThicknessAnimation();
		private ThicknessAnimation _lowerAnimation = new ThicknessAnimation();

		public AssemblyOrderStatusWindow()
		{
			InitializeComponent();

			this.DataContextChanged += new DependencyPropertyChangedEventHandler(AssemblyOrderStatusWindow_DataContextChanged);
			this.Loaded += new RoutedEventHandler(AssemblyOrderStatusWindow_Loaded);
			this.Unloaded += new RoutedEventHandler(AssemblyOrderStatusWindow_Unloaded);
		}

		#region SystemAlarmEnabled dependency property

		public bool SystemAlarmEnabled
		{
			get => (bool)GetValue(SystemAlarmEnabledProperty);
			set => SetValue(SystemAlarmEnabledProperty, value);
		}

		public static readonly DependencyProperty SystemAlarmEnabledProperty =
		DependencyProperty.Register("SystemAlarmEnabled", typeof(bool), typeof(AssemblyOrderStatusWindow),
			new PropertyMetadata(false, new PropertyChangedCallback(SystemAlarmEnabledChanged)));

		/// <summary>
		/// Runs on every value change, including those pushed by the controller binding, and maps
		/// true to ShowSystemAlarm and false to HideSystemAlarm.
		/// </summary>
		private static void SystemAlarmEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			AssemblyOrderStatusWindow asw = d as AssemblyOrderStatusWindow;
			if (null != asw)
			{
				if (asw.SystemAlarmEnabled)
					asw.ShowSystemAlarm();
				else
					asw.HideSystemAlarm();
			}
		}
		#endregion //SystemAlarmEnabled dependency property

		#region Presentation Controlling


		private void AssemblyOrderStatusWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue != null)
			{
				// The handler removes itself before the type check, so setup runs at most once. If
				// the first non-null value is not a controller, later DataContext changes set up
				// no binding.
				this.DataContextChanged -= new DependencyPropertyChangedEventHandler(AssemblyOrderStatusWindow_DataContextChanged);

				IOrderStatusController controller = this.DataContext as IOrderStatusController;

				if (controller != null)
				{
					Binding benablesysalarm = new Binding();
					benablesysalarm.Source = controller;
					benablesysalarm.Path = new PropertyPath(nameof(IOrderStatusController.SystemAlarmEnabled));
					benablesysalarm.Mode = BindingMode.OneWay;
					benablesysalarm.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
					// A one-way binding lets the controller's SystemAlarmEnabled drive this
					// window's property, which in turn fires SystemAlarmEnabledChanged.
					BindingOperations.SetBinding(this, SystemAlarmEnabledProperty, benablesysalarm);

					this.DataContext = controller;

					controller.ShowOrderStatusChanged += new ShowOrderStatusChangedHandler(ShowOrderStatus);
				}
			}
		}

		private void AssemblyOrderStatusWindow_Loaded(object sender, RoutedEventArgs e)
		{
			// Detaching here means the language subscription is made only once, even if the window
			// loads again.
			this.Loaded -= new RoutedEventHandler(AssemblyOrderStatusWindow_Loaded);
			Languages.Changed += new EventHandler(Languages_Changed);

			this.WindowState = WindowState.Maximized;
		}

		private void Languages_Changed(object sender, EventArgs e)
		{
		}

		private void AssemblyOrderStatusWindow_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Unloaded -= new RoutedEventHandler(AssemblyOrderStatusWindow_Unloaded);
			// Unsubscribes from whatever controller is the DataContext at unload time.
			IOrderStatusController controller = this.DataContext as IOrderStatusController;
			if (controller != null)
				controller.ShowOrderStatusChanged -= new ShowOrderStatusChangedHandler(ShowOrderStatus);
		}

		#endregion //Presentation Controlling

		#region User Interaction

		/// <summary>
		/// Call the clerk button has been clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CallClerkButtonClicked(object sender, RoutedEventArgs e)
		{
			// Casts to the concrete controller type rather than the interface, so with any other
			// IOrderStatusController the click does nothing.
			AssemblyOrderStatusController aosc = this.DataContext as AssemblyOrderStatusController;
			if (null != aosc)
			{
				aosc.CallClerk();
			}
		}

		#endregion

		private void ShowSystemAlarm()
		{
			// Controller events may arrive off the UI thread. BeginInvoke queues the same call on
			// the dispatcher and returns without waiting.
			if (!this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(new Action(() => { ShowSystemAlarm(); }));
				return;
			}

			// The logo moves before the fade-in starts. The hide path moves it back only after its
			// fade-out completes.
			LogoGrid.Margin = new Thickness(LogoGrid.Margin.Left, LogoGrid.Margin.Top, LogoGrid.Margin.Right + LOGO_MOVE_OFFSET, LogoGrid.Margin.Bottom);

			WpfGuiUtils.FadeUIElementWithCompletionHandler(SystemAlarmGrid, 1.0, LOGO_SHOW_DURATION, (object s, EventArgs ee) =>
			{
				SystemAlarmGrid.Visibility = Visibility.Visible;
			});
		}

		private void HideSystemAlarm()
		{
			if (!this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(new Action(() => { HideSystemAlarm(); }));
				return;
			}

			WpfGuiUtils.FadeUIElementWithCompletionHandler(SystemAlarmGrid, 0.0, LOGO_SHOW_DURATION, (object s, EventArgs ee) =>
			{
				SystemAlarmGrid.Visibility = Visibility.Hidden;
				LogoGrid.Margin = new Thickness(LogoGrid.Margin.Left, LogoGrid.Margin.Top, LogoGrid.Margin.Right - LOGO_MOVE_OFFSET, LogoGrid.Margin.Bottom);
			});
		}

		private void ShowOrderStatus(bool show)
		{
			if (!this.Dispatcher.CheckAccess())
			{
				this.Dispatcher.BeginInvoke(new Action(() => { ShowOrderStatus(show); }));
				return;
			}

			// When show is true, the idle image slides up out of view while the order status rises
			// into place. When false, both move the other way.
			if (show)
			{
				_upperAnimation.From = SHOW_MARGIN;
				_upperAnimation.To = TOP_MARGIN;
				_lowerAnimation.From = BOTTOM_MARGIN;
				_lowerAnimation.To = SHOW_MARGIN;
			}
			else
			{
				_upperAnimation.From = TOP_MARGIN;
				_upperAnimation.To = SHOW_MARGIN;
				_lowerAnimation.From = SHOW_MARGIN;
				_lowerAnimation.To = BOTTOM_MARGIN;
			}

			_upperAnimation.Duration = TimeSpan.FromMilliseconds(ANIMATION_TIME);
			_upperAnimation.EasingFunction = new BackEase
			{
				EasingMode = EASE_MODE,
				Amplitude = ANIMATION_AMPLITUDE
			};

			_lowerAnimation.Duration = TimeSpan.FromMilliseconds(ANIMATION_TIME);
			_lowerAnimation.EasingFunction = new BackEase
			{
				EasingMode = EASE_MODE,
				Amplitude = ANIMATION_AMPLITUDE
			};

			// Both animations share a duration and easing, so they move together. Each starts from
			// its fixed From value, not the current margin, so an interrupted slide restarts from
			// that value.
			this.BeginAnimation(IdleImageMarginProperty, _upperAnimation);
			this.BeginAnimation(OrderStatusMarginProperty, _lowerAnimation);

		}

		public Thickness IdleImageMargin
		{
			get => (Thickness)GetValue(IdleImageMarginProperty);
			set => SetValue(IdleImageMarginProperty, value);
		}
		/// <summary>
		/// Defaults to no offset, so the idle image starts in place.
		/// </summary>
		public static readonly DependencyProperty IdleImageMarginProperty = DependencyProperty.Register("IdleImageMargin", typeof(Thickness), typeof(AssemblyOrderStatusWindow),
			new UIPropertyMetadata(new Thickness(0.0)));

		public Thickness OrderStatusMargin
		{
			get => (Thickness)GetValue(OrderStatusMarginProperty);
			set => SetValue(OrderStatusMarginProperty, value);
		}
		/// <summary>
		/// Defaults to the same value as BOTTOM_MARGIN, so the order status starts below its slot
		/// until the first show.
		/// </summary>
		public static readonly DependencyProperty OrderStatusMarginProperty = DependencyProperty.Register("OrderStatusMargin", typeof(Thickness), typeof(AssemblyOrderStatusWindow),
			new UIPropertyMetadata(new Thickness(0.0, 1080.0, 0.0, -1080.0)));
	}
}
