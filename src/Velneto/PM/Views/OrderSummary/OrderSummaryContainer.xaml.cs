/*
 * Shows the order summary page bound to the XL controller taken from its DataContext, filling its
 * texts and button visibility when the kiosk view is activated and subscribing to the controller's
 * UpsellsLoaded and QuantityChanged events until the view is removed. Button clicks hand each
 * choice to the controller, and the two controller events come back through the page's Dispatcher
 * to show or hide the upsells and to enable or disable placing the order by the maximum purchase
 * amount.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// The page of the XL order summary (FormOrderSummaryXL): the lines of the order (FormOrderSummaryXLController
    /// Products) with their quantity and amount, each to be taken out; the total; the upsells, when loaded, to choose
    /// one and add it or say no thanks; the navigation buttons (learn more, coupon code, more shopping, place order).
    /// </summary>
    public partial class OrderSummaryContainer : UserControl
    {
        /// <summary>
        /// Last value handed to MaxPurchaseAmountExceeded; false until the controller reports a
        /// quantity change.
        /// </summary>
        private bool _maxPurchaseAmountExceeded;

        public OrderSummaryContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when the DataContext is not an XL controller or is not yet set, so each handler
        /// checks it before use.
        /// </summary>
        private FormOrderSummaryXLController Controller
        {
            get { return DataContext as FormOrderSummaryXLController; }
        }

        /// <summary>An order over the maximum purchase amount can not be placed.</summary>
        public bool MaxPurchaseAmountExceeded
        {
            get { return _maxPurchaseAmountExceeded; }
            // Keeps the place order button in step: true disables it and false enables it again.
            set
            {
                _maxPurchaseAmountExceeded = value;
                _placeOrderButton.IsEnabled = !value;
            }
        }

        /// <summary>
        /// The texts are set before the controller check so the page is labelled even without one,
        /// while the controller-dependent parts, the event subscriptions included, need one. Each
        /// activation adds the handlers again, so KioskViewRemoved has to run between activations
        /// or the handlers are called twice.
        /// </summary>
        public void KioskViewActivated()
        {
            MediaSupport media = MediaSupport.Instance;
            _itemLabel.Text = media.GetTextString("FormOrderSummary.ItemLabel");
            _quantityLabel.Text = media.GetTextString("FormOrderSummary.QuantityLabel");
            _subtotalLabel.Text = media.GetTextString("FormOrderSummary.SubTotalLabel");
            _promotionsLabel.Text = media.GetTextString("FormOrderSummary.Promotions");
            _noThanksButton.Content = media.GetTextString("FormAddCDtoOrder.NoThanks");
            _applyCouponButton.Content = media.GetTextString("FormOrderSummary.EnterCode");
            _moreShoppingButton.Content = media.GetTextString("FormOrderSummary.OrderMoreLabel");
            _placeOrderButton.Content = media.GetTextString("FormOrderSummary.PlaceOrderButton");

            FormOrderSummaryXLController controller = Controller;
            if (controller == null)
                return;

            // TotalLabel is a text key chosen by the controller, looked up here like the fixed
            // keys above.
            _totalLabel.Text = media.GetTextString(controller.TotalLabel);
            _learnMoreButton.Visibility = controller.LearnMoreVisible ? Visibility.Visible : Visibility.Collapsed;
            _applyCouponButton.Visibility = controller.ApplyCouponButtonVisible ? Visibility.Visible : Visibility.Collapsed;
            _moreShoppingButton.Visibility = controller.ShowOrderMoreButton ? Visibility.Visible : Visibility.Collapsed;
            controller.UpsellsLoaded += Controller_UpsellsLoaded;
            controller.QuantityChanged += Controller_QuantityChanged;
        }

        /// <summary>
        /// Takes off the handlers KioskViewActivated added, on the current DataContext; if the
        /// DataContext changed in between, the old controller keeps them.
        /// </summary>
        public void KioskViewRemoved()
        {
            FormOrderSummaryXLController controller = Controller;
            if (controller != null)
            {
                controller.UpsellsLoaded -= Controller_UpsellsLoaded;
                controller.QuantityChanged -= Controller_QuantityChanged;
            }
        }

        /// <summary>The navigation buttons take touches (true) or not, while the upsells wait for an answer.</summary>
        public void EnableNavigationButtons(bool enable)
        {
            _navigationButtons.IsEnabled = enable;
        }

        private void Controller_UpsellsLoaded()
        {
            // BeginInvoke queues the update on the page's UI thread, so it works whichever thread
            // raises the event, and Controller is read again when it runs.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // PopulateUpsells sets both flags to whether any upsell was loaded, so an empty
                // list hides the grid; navigation is enabled again either way.
                bool show = Controller != null && Controller.UpsellsAvailable && Controller.IsCrossSellEnabled;
                _upsellsGrid.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
                EnableNavigationButtons(true);
            }));
        }

        private void Controller_QuantityChanged()
        {
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Reflects the new total: the place order button is disabled while the total is
                // over a non-zero maximum.
                if (Controller != null)
                    MaxPurchaseAmountExceeded = Controller.MaxPurchaseAmountExceeded;
            }));
        }

        private void DeleteProduct_Click(object sender, RoutedEventArgs e)
        {
            // The line's view model comes from the button's CommandParameter; any other parameter
            // is ignored.
            OrderSummaryProductViewModel product = ((Button)sender).CommandParameter as OrderSummaryProductViewModel;
            if (Controller != null && product != null)
                Controller.DeleteProduct(product);
        }

        private void Upsells_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpsellProductViewModel upsell = _upsellsListBox.SelectedItem as UpsellProductViewModel;
            // Adding is possible only with an upsell chosen; setting SelectedUpsell to one also
            // raises the controller's DisplaySelectedUpsell, while null just clears it.
            _addUpsellButton.IsEnabled = upsell != null;
            if (Controller != null)
                Controller.SelectedUpsell = upsell;
        }

        private void AddUpsell_Click(object sender, RoutedEventArgs e)
        {
            if (Controller != null)
                Controller.AddSelectedUpsell();
        }

        private void NoThanks_Click(object sender, RoutedEventArgs e)
        {
            if (Controller == null)
                return;
            Controller.LogAnalyticsNoThanks();
            Controller.ResetUpsellList();
            // ResetUpsellList raises no UpsellsLoaded, so the grid is hidden here directly.
            _upsellsGrid.Visibility = Visibility.Collapsed;
        }

        private void LearnMore_Click(object sender, RoutedEventArgs e)
        {
            if (Controller != null)
                Controller.ShowLearnMore();
        }

        private void ApplyCoupon_Click(object sender, RoutedEventArgs e)
        {
            if (Controller != null)
                Controller.DiscountCodePressed();
        }

        private void MoreShopping_Click(object sender, RoutedEventArgs e)
        {
            if (Controller != null)
                Controller.MoreShoppingPressed();
        }

        private void PlaceOrder_Click(object sender, RoutedEventArgs e)
        {
            if (Controller != null)
                Controller.HandleAction();
        }
    }
}
