/*
 * Shows a horizontally scrolling strip of design thumbnails driven by the border/background helper
 * found on the DataContext controller. Activate subscribes to the helper's scroll, hide and layout
 * events, sizes tiles from the product size for certain app types, scrolls the current design into
 * view and fades the strip in by animating the DesignOpacity dependency property; Deactivate
 * scrolls back to the left and unsubscribes. Design clicks forward the selection to the helper,
 * and a 300 ms timer then blocks further design clicks until it ticks. The panel and scroll viewer
 * are captured from their Loaded events, so scrolling does nothing before they have loaded.
 */
using Velneto.PM.GUIComponents;
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.CompositionXL
{
	/// <summary>
	/// Interaction logic for BottomBorderTrayContent.xaml
	/// </summary>
	public partial class BottomBorderTrayContent : UserControl
	{
		#region private constants

		/// <summary>
		/// The design tile panel item max width when in "small" mode.
		/// </summary>
		private const double TILE_PANEL_ITEM_MAX_WIDTH_SMALL = 213d;

		/// <summary>
		/// The design tile panel item max height when in "small" mode.
		/// </summary>
		private const double TILE_PANEL_ITEM_MAX_HEIGHT_SMALL = 142d;

		/// <summary>
		/// Design button max width in "small" mode; serves as the default of DesignButtonWidth.
		/// </summary>
		private const double DESIGN_BUTTON_MAX_WIDTH_SMALL = 190d;

		/// <summary>
		/// Design button max height in "small" mode; serves as the default of DesignButtonHeight.
		/// </summary>
		private const double DESIGN_BUTTON_MAX_HEIGHT_SMALL = 120d;

		/// <summary>
		/// Min width for design tiles in "large" layout mode.
		/// </summary>
		private const double TILE_PANEL_ITEM_MIN_WIDTH_LARGE = 140;

		/// <summary>
		/// Max width for designs in "large" layout mode.
		/// </summary>
		private const double TILE_PANEL_ITEM_MAX_WIDTH_LARGE = 1020;

		/// <summary>
		/// Max height for designs in "large" layout mode.
		/// </summary>
		private const double TILE_PANEL_ITEM_MAX_HEIGHT_LARGE = 170;

		/// <summary>
		/// The min width for a design button in "large" layout mode.
		/// </summary>
		private const double DESIGN_BUTTON_MIN_WIDTH_LARGE = 120d;

		/// <summary>
		/// The max width for a design button in "large" layout mode.
		/// </summary>
		private const double DESIGN_BUTTON_MAX_WIDTH_LARGE = 1000d;

		/// <summary>
		/// The max height for design buttons in "large" layout mode.
		/// </summary>
		private const double DESIGN_BUTTON_MAX_HEIGHT_LARGE = 150d;

		#endregion

		#region private fields

		/// <summary>
		/// Set once ScrollSelectionIntoView has run for the current selection; while set, further
		/// calls do nothing until Activate or Helper_ScrollToSelectedDesign clears it.
		/// </summary>
		private bool _initialDesignScrolledToSelection;
		private LoggingHelper _logger;
		/// <summary>
		/// Product size values start at 1 so the aspect ratio is 1 until Activate copies positive
		/// sizes from the helper, which keeps UpdateDesignSizes from dividing by zero.
		/// </summary>
		private double _productHeightDefinition = 1;
		private double _productWidthDefinition = 1;
		/// <summary>
		/// Non-null only while a click block is running; the tick handler sets it back to null.
		/// </summary>
		private DispatcherTimer _designClickTimer;
		/// <summary>
		/// True while the click timer runs; Design_Click ignores every click during that time.
		/// </summary>
		private bool _changingDesign;

		#endregion
		#region public dependency properties

		/// <summary>
		/// Opacity of the design strip, driven by the storyboard in AnimateFadeIn; the default of 0
		/// makes the first Activate fade it in.
		/// </summary>
		public static readonly DependencyProperty DesignOpacityProperty =
			DependencyProperty.Register(
				"DesignOpacity",
				typeof (double),
				typeof (BottomBorderTrayContent),
				new UIPropertyMetadata(0d));
		public double DesignOpacity
		{
			get 
			{ 
				return (double)GetValue(DesignOpacityProperty); 
			}
			set 
			{ 
				SetValue(DesignOpacityProperty, value);

			}
		}


		/// <summary>
		/// Starts at the "small" tile width; UpdateDesignSizes replaces it with a width derived
		/// from the button width.
		/// </summary>
		public static readonly DependencyProperty TilePanelItemWidthProperty =
			DependencyProperty.Register(
			"TilePanelItemWidth",
			typeof(double),
			typeof(BottomBorderTrayContent),
			new UIPropertyMetadata(TILE_PANEL_ITEM_MAX_WIDTH_SMALL));

		public double TilePanelItemWidth
		{
			get
			{
				return (double)GetValue(TilePanelItemWidthProperty);
			}
			set
			{
				SetValue(TilePanelItemWidthProperty, value);

			}
		}

		public static readonly DependencyProperty TilePanelItemHeightProperty =
			DependencyProperty.Register(
			"TilePanelItemHeight",
			typeof(double),
			typeof(BottomBorderTrayContent),
			new UIPropertyMetadata(TILE_PANEL_ITEM_MAX_HEIGHT_SMALL));

		public double TilePanelItemHeight
		{
			get
			{
				return (double)GetValue(TilePanelItemHeightProperty);
			}
			set
			{
				SetValue(TilePanelItemHeightProperty, value);

			}
		}

		public static readonly DependencyProperty DesignButtonWidthProperty =
			DependencyProperty.Register(
			"DesignButtonWidth",
			typeof(double),
			typeof(BottomBorderTrayContent),
			new UIPropertyMetadata(DESIGN_BUTTON_MAX_WIDTH_SMALL));

		public double DesignButtonWidth
		{
			get
			{
				return (double)GetValue(DesignButtonWidthProperty);
			}
			set
			{
				SetValue(DesignButtonWidthProperty, value);

			}
		}

		public static readonly DependencyProperty DesignButtonHeightProperty =
			DependencyProperty.Register(
			"DesignButtonHeight",
			typeof(double),
			typeof(BottomBorderTrayContent),
			new UIPropertyMetadata(DESIGN_BUTTON_MAX_HEIGHT_SMALL));

		public double DesignButtonHeight
		{
			get
			{
				return (double)GetValue(DesignButtonHeightProperty);
			}
			set
			{
				SetValue(DesignButtonHeightProperty, value);

			}
		}

		/// <summary>
		/// Default margin has no bottom space; UpdateDesignSizes sets the bottom to 20 for the
		/// large layout.
		/// </summary>
		public static readonly DependencyProperty DesignButtonMarginProperty =
			DependencyProperty.Register(
			"DesignButtonMargin",
			typeof(Thickness),
			typeof(BottomBorderTrayContent),
			new UIPropertyMetadata(new Thickness(9,0,1,0)));

		public Thickness DesignButtonMargin
		{
			get
			{
				return (Thickness)GetValue(DesignButtonMarginProperty);
			}
			set
			{
				SetValue(DesignButtonMarginProperty, value);

			}
		}
		#endregion

		#region private fields

		private VirtualizingTilePanel _designsPanel;
		private ScrollViewer _designsScrollViewer;
		/// <summary>
		/// The animation and storyboard are created on the first AnimateFadeIn call and reused
		/// afterwards.
		/// </summary>
		private DoubleAnimation _designOpacityAnimation;
		private Storyboard _opacityStoryboard;
		private EasingMode easeMode = EasingMode.EaseInOut;

		#endregion

		#region constructor
		public BottomBorderTrayContent()
		{
			InitializeComponent();
			_logger = new LoggingHelper("BottomBorderTrayContent");
		}
		#endregion

		#region public methods

		/// <summary>
		/// Expects DataContext to already hold the controller; handlers attached here are removed
		/// in Deactivate, so the two calls should be paired.
		/// </summary>
		public void Activate()
		{
			_initialDesignScrolledToSelection = false;

			if (DataContext is FormContentBasedCompositionXL.IController)
			{
				BorderBackgroundHelper helper = ((FormContentBasedCompositionXL.IController) DataContext).BorderBackgroundHelper;
				if (helper != null)
				{
					helper.ScrollToSelectedDesign += Helper_ScrollToSelectedDesign;
					helper.OnScrollToZero += Helper_OnScrollToZero;
					helper.OnHideDesigns += Helper_OnHideDesigns;
					// Only these app types get product-based sizing and layout change tracking;
					// any other type keeps the "small" defaults.
					switch (helper.AppType)
					{
						case AppType.AutoCollage:
						case AppType.FacebookPrint:
						case AppType.Facebook:
						case AppType.PhotoBooks:
						case AppType.Wall:
						case AppType.GoogleSearch:
						case AppType.TradeOrders:
							// Zero or negative sizes leave the previous value, so the ratio never
							// uses a non-positive side.
							if (helper.ProductSizeDefinition.Height > 0)
							{
								_productHeightDefinition = helper.ProductSizeDefinition.Height;
							}
							if (helper.ProductSizeDefinition.Width > 0)
							{
								_productWidthDefinition = helper.ProductSizeDefinition.Width;
							}

							UpdateDesignSizes(helper, helper.CutoutLayout);
							helper.LayoutChanged += Helper_LayoutChanged;
							break;
					}
				}
			}

			// Runs after the flag was cleared above, so the current design is scrolled into view
			// on every activation.
			ScrollSelectionIntoView();

			// Fades in only from full transparency, e.g. on the first activation or after
			// Helper_OnHideDesigns.
			if (DesignOpacity == 0)
			{
				AnimateFadeIn(600d, 0, 1);
			}
		}

		void Helper_LayoutChanged(Layout layout)
		{
			// The handler is attached only while DataContext is the controller, so this direct
			// cast relies on DataContext staying the same until Deactivate.
			BorderBackgroundHelper helper = ((FormContentBasedCompositionXL.IController)DataContext).BorderBackgroundHelper;
			if (helper != null)
			{
				UpdateDesignSizes(helper, layout);
			}
		}

		/// <summary>
		/// Resets the strip to the start and detaches every helper handler; removing LayoutChanged
		/// is harmless when it was never attached, since removing an unsubscribed delegate does
		/// nothing.
		/// </summary>
		public void Deactivate()
		{
			if (_designsScrollViewer != null) _designsScrollViewer.ScrollToLeftEnd();

			if (DataContext is FormContentBasedCompositionXL.IController)
			{
				BorderBackgroundHelper helper = ((FormContentBasedCompositionXL.IController)DataContext).BorderBackgroundHelper;
				if (helper != null)
				{
					helper.ScrollToSelectedDesign -= Helper_ScrollToSelectedDesign;
					helper.OnScrollToZero -= Helper_OnScrollToZero;
					helper.OnHideDesigns -= Helper_OnHideDesigns;
					helper.LayoutChanged -= Helper_LayoutChanged;
				}
			}
		}

		#endregion


		#region event handlers

		private void DesignsTilePanel_Loaded(object sender, RoutedEventArgs e)
		{
			// The panel reference stays null until this fires, and the offset calculation returns
			// 0 while it is null.
			_designsPanel = sender as VirtualizingTilePanel;
		}

		private void DesignsScrollViewer_Loaded(object sender, RoutedEventArgs e)
		{
			_designsScrollViewer = sender as ScrollViewer;
		}

		// Scroll to the selected style after it is clicked. C18244
		private void StyleSelector_Click(object sender, RoutedEventArgs e)
		{
			// OriginalSource is the element actually clicked, whose DataContext is the style item
			// passed to the helper.
			FrameworkElement element = e.OriginalSource as FrameworkElement;
			if (element != null)
			{
				Object associatedObject = element.DataContext;
				if (associatedObject != null)
				{
					if (DataContext is FormContentBasedCompositionXL.IController)
					{
						BorderBackgroundHelper helper =
							((FormContentBasedCompositionXL.IController)DataContext).BorderBackgroundHelper;
						if (helper != null)
						{
							helper.StyleTapped(associatedObject);
						}
					}
					// Has an effect only while the scroll flag is still clear, since this path
					// does not reset it.
					ScrollSelectionIntoView();
				}
			}
		}

		private void Design_Click(object sender, RoutedEventArgs e)
		{
			var element = sender as FrameworkElement;
			if (element != null && !_changingDesign)
			{
				var designViewModel = element.DataContext as DesignSelectionViewModel;
				if (designViewModel != null)
				{
					if (DataContext is FormContentBasedCompositionXL.IController)
					{
						BorderBackgroundHelper helper = ((FormContentBasedCompositionXL.IController) DataContext).BorderBackgroundHelper;
						// Clicking the design that is already current neither reselects nor starts
						// the block, but still scrolls it into view below.
						if (helper != null && designViewModel != helper.CurrentDesignSelectionViewModel)
						{
							helper.DesignSelected(designViewModel);

							// double-click of design may result in bad design selection and crash online composition.  T52178
							// block the user if double-clicked until the required time elapsed
							if (_designClickTimer == null)
							{
								_designClickTimer = new DispatcherTimer(DispatcherPriority.Normal);
								_designClickTimer.Tick += _designClickTimer_Tick;
								_designClickTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
								_designClickTimer.Start();
								_changingDesign = true;
							}
						}
					}
					
					// scroll the clicked design item into view if it is not visible now.
					ScrollHelper.ScrollSelectionIntoView(DesignThumbnailsItemsControl, designViewModel);

				}
			}

		}

		#endregion

		#region submodel event handlers

		private void Helper_ScrollToSelectedDesign()
		{
			// Clearing the flag lets the following call scroll even if a scroll already happened.
			_initialDesignScrolledToSelection = false;
			ScrollSelectionIntoView();
		}

		private void Helper_OnScrollToZero()
		{
			// Returns to the start and fades the strip in over 600 ms.
			if (_designsScrollViewer != null) _designsScrollViewer.ScrollToLeftEnd();
			AnimateFadeIn(600d, 0, 1);
		}

		private void Helper_OnHideDesigns()
		{
			// Hides the strip by fading opacity from 1 to 0.
			AnimateFadeIn(10d, 1d, 0d);
		}

		#endregion

		#region private methods
		/// <summary>
		/// Computes the horizontal scroll offset for the design viewer to display the given design.
		/// </summary>
		/// <param name="itemsControl">The items control for design list.</param>
		/// <param name="panel">The tile panel hosting the design items.</param>
		/// <param name="scrollViewer">The scroll viewer managing the horizontal scrolling of the design branch.</param>
		/// <param name="itemIndex">The index of the design to make visible.</param>
		/// <returns>The horizontal offset to make the given design visible, if possible.</returns>
		private int CalculateHorizontalOffset(ItemsControl itemsControl, VirtualizingTilePanel panel,
		                                      ScrollViewer scrollViewer, int itemIndex)
		{
			// Returns 0 when any control is missing or the viewer has no content height yet.
			int offset = 0;
			if (itemsControl != null && panel != null && scrollViewer != null && scrollViewer.ExtentHeight > 0)
			{
				// Rounds the item index down to the start of its column group and multiplies by
				// item width, e.g. ActualWidth 1000 and ItemWidth 200 give 5 columns; index 12
				// gives floor(12/5)=2, so offset 2*5*200 = 2000.
				int numberOfColumns = (int) Math.Floor(itemsControl.ActualWidth/panel.ItemWidth);
				offset = (int)Math.Round(((int) Math.Floor((double) itemIndex/(double) numberOfColumns)*numberOfColumns)*panel.ItemWidth);
			}
			return offset;
		}

		private bool CalculateCacheParameters(ItemsControl itemsControl, VirtualizingTilePanel panel,
		                                      ScrollViewer scrollViewer,
		                                      out int firstItemIndex, out int scrollWindowSize)
		{
			firstItemIndex = 0;
			scrollWindowSize = 0;
			bool ret = false;
			// Yields false with both outputs 0 when the panel or viewer is missing or there is no
			// content width.
			if (panel != null && scrollViewer != null && scrollViewer.ExtentWidth > 0)
			{
				// Visible columns are rounded up plus one extra, e.g. ActualWidth 900 / ItemWidth
				// 200 gives 5 + 1 = 6; with ActualHeight 340 / ItemHeight 170 giving 2 rows, the
				// window is 12 items.
				int numColumns = (int) Math.Ceiling(itemsControl.ActualWidth/panel.ItemWidth) + 1; // one extra column.
				int numRows = (int) Math.Floor(itemsControl.ActualHeight/panel.ItemHeight);
				scrollWindowSize = numColumns*numRows;
				double ratio = scrollViewer.HorizontalOffset/scrollViewer.ExtentWidth;
				// The scroll ratio picks the first visible column, e.g. 30 items in 2 rows are 15
				// columns; ratio 0.4 gives column 6 and first item index 12.
				int columnIndex = (int) Math.Floor(Math.Ceiling(itemsControl.Items.Count/(double) numRows)*ratio);
				firstItemIndex = columnIndex*numRows;
				ret = true;
			}
			return ret;
		}

		private void ScrollSelectionIntoView()
		{
			// scroll the selected design into view, only if not done yet
			if (DataContext is FormContentBasedCompositionXL.IController)
			{
				BorderBackgroundHelper helper = ((FormContentBasedCompositionXL.IController)DataContext).BorderBackgroundHelper;
				if (helper != null && helper.CurrentDesignSelectionViewModel != null && !_initialDesignScrolledToSelection)
				{
					// IndexOf yields -1 when the current design is not in the collection, in which
					// case no scroll happens.
					int itemIndex = helper.DesignCollection.IndexOf(helper.CurrentDesignSelectionViewModel);
					if (itemIndex >= 0)
					{
						int itemOffset = CalculateHorizontalOffset(DesignThumbnailsItemsControl, _designsPanel,
						                                           _designsScrollViewer, itemIndex);

						if (_designsScrollViewer != null && itemOffset >= 0)
						{
							_designsScrollViewer.ScrollToHorizontalOffset(itemOffset);
						}
					}
					// Set even when the index was not found or the viewer was missing, so no retry
					// happens until the flag is cleared.
					_initialDesignScrolledToSelection = true;
				}
			}
		}

		#endregion


		#region private methods

		private void AnimateFadeIn(double time, double from, double to)
		{
			// Invoke runs the block synchronously on the control's dispatcher thread, so callers
			// on other threads wait for it.
			Dispatcher.Invoke(new Action(() =>
			{
				if (_designOpacityAnimation == null)
				{
					// Duration is set only here, on first creation, so later calls change only
					// From and To and keep the first call's time.
					var designOpacityDoubleAnimation = new DoubleAnimation
					{
						FillBehavior = FillBehavior.HoldEnd,
						EasingFunction = new QuinticEase { EasingMode = easeMode },
						Duration = TimeSpan.FromMilliseconds(time)
					};

					_designOpacityAnimation = designOpacityDoubleAnimation;

					var storyboardOpacity = new Storyboard();
					storyboardOpacity.Children.Add(designOpacityDoubleAnimation);
					Storyboard.SetTarget(designOpacityDoubleAnimation, this);
					Storyboard.SetTargetProperty(designOpacityDoubleAnimation, new PropertyPath("DesignOpacity"));

					_opacityStoryboard = storyboardOpacity;
				}

				_designOpacityAnimation.From = from;
				_designOpacityAnimation.To = to;

				// Begin restarts the storyboard, so the animation always starts again from From.
				_opacityStoryboard.Begin();
			}));
		}

		private void _designClickTimer_Tick(object sender, EventArgs e)
		{
			if (_designClickTimer == null)
			{
				return;
			}
			// Stopping, unhooking and nulling the timer lets the next click create a fresh one and
			// lifts the click block.
			_designClickTimer.Stop();
			_designClickTimer.Tick -= _designClickTimer_Tick;
			_designClickTimer = null;
			_changingDesign = false;
		}

		private void UpdateDesignSizes(BorderBackgroundHelper helper, Layout layout)
		{
			// The ratio is always at least 1, e.g. a 10 x 15 product gives 15/10 = 1.5.
			var aspectRatio = (Math.Max(_productHeightDefinition, _productWidthDefinition)/
			                   Math.Min(_productHeightDefinition, _productWidthDefinition));

			// Replaces the margin with a uniform one equal to its current left value.
			DesignThumbnailsItemsControl.Margin = new Thickness(DesignThumbnailsItemsControl.Margin.Left);
			DesignButtonMargin = new Thickness(9, 0, 1, 20);
			TilePanelItemHeight = TILE_PANEL_ITEM_MAX_HEIGHT_LARGE;
			DesignButtonHeight = DESIGN_BUTTON_MAX_HEIGHT_LARGE;

			// If the product/app is configured for square designs or this is a Cutout product,
			// the design button width is the height reduced by the aspect ratio.
			if (layout == Layout.Cutout || helper.SquareDesigns)
			{
				// Narrower button for cutout or square designs, kept at the minimum, e.g. ratio
				// 1.5 gives max(150/1.5 = 100, 120) = 120.
				DesignButtonWidth = Math.Max(DESIGN_BUTTON_MAX_HEIGHT_LARGE/aspectRatio, DESIGN_BUTTON_MIN_WIDTH_LARGE);
			}
			else
			{
				// Wider button for other layouts, capped at the maximum, e.g. ratio 1.5 gives
				// min(150*1.5 = 225, 1000) = 225.
				DesignButtonWidth = Math.Min(DESIGN_BUTTON_MAX_HEIGHT_LARGE*aspectRatio, DESIGN_BUTTON_MAX_WIDTH_LARGE);
			}

			// Each tile is 25 wider than its button, e.g. 225 becomes 250.
			TilePanelItemWidth = DesignButtonWidth+25;
		}
		#endregion
	}
}
