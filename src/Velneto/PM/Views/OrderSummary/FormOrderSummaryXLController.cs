using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// Controller of the XL order summary (FormOrderSummaryXL, its page OrderSummaryContainer): the classic order
    /// summary's order, pricing, promotions and buttons, shown as the lines of the order (Products) and the
    /// promotions as upsells (Upsells). A line taken out takes its products out of the order (quantity 0) and prices it anew;
    /// a chosen upsell is launched as the classic promotion button does; an order over the kiosk's maximum purchase
    /// amount (OrderSummaryXL\MaxPurchaseAmount, none when 0) is told once.
    /// </summary>
    public class FormOrderSummaryXLController : FormOrderSummaryController, FormOrderSummaryXL.IController, INotifyPropertyChanged
    {
        protected const string A_VIEW = "FormOrderSummaryXL";
        protected const string A_CATEGORY = "OrderSummary";
        protected const string A_REJECT_PRODUCT = "RejectProduct";
        protected const string A_NO_THANKS = "NoThanks";
        protected const string MAX_PURCHASE_AMOUNT_KEY = "OrderSummaryXL";

        private UpsellProductViewModel _selectedUpsell;
        private bool _upsellsAvailable;

        public FormOrderSummaryXLController(Navigator navigator)
            : base(navigator)
        {
            Products = new ObservableCollection<OrderSummaryProductViewModel>();
            Upsells = new ObservableCollection<UpsellProductViewModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event QuantityChangedHandler QuantityChanged;
        public event ShowMessageBoxHandler ShowMessageBox;
        public event UpsellsChangedHandler UpsellsLoaded;
        public event DisplaySelectedUpsellHandler DisplaySelectedUpsell;
        public event LearnMoreHandler LearnMore;
        public event AddSelectedUpsellHandler AddSelectedUpsellChanged;
        public event ShowPleaseWaitDialogHandler ShowPleaseWait;
        public event HidePleaseWaitDialogHandler HidePleaseWait;

        /// <summary>The lines of the order.</summary>
        public ObservableCollection<OrderSummaryProductViewModel> Products { get; private set; }

        /// <summary>The upsells offered with the order (its promotions).</summary>
        public ObservableCollection<UpsellProductViewModel> Upsells { get; private set; }

        public bool LearnMoreVisible
        {
            get { return IsLearnMoreEnabled; }
        }

        public bool ApplyCouponButtonVisible
        {
            get { return IsPromoCodeEnabled; }
        }

        public bool CouponOfferVisible
        {
            get { return IsQualifiedForCoupon; }
        }

        public bool IsPricingDisplayed
        {
            get { return IsPricingEnabled; }
        }

        public bool IsPreviousVisible
        {
            get { return PreviousVisible; }
        }

        public bool UpsellsAvailable
        {
            get { return _upsellsAvailable; }
            set
            {
                _upsellsAvailable = value;
                RaisePropertyChanged("UpsellsAvailable");
            }
        }

        public bool IsCrossSellEnabled { get; set; }

        public UpsellProductViewModel SelectedUpsell
        {
            get { return _selectedUpsell; }
            set
            {
                _selectedUpsell = value;
                RaisePropertyChanged("SelectedUpsell");
                DisplaySelectedUpsellHandler handler = DisplaySelectedUpsell;
                if (value != null && handler != null)
                    handler(value);
            }
        }

        /// <summary>True where the task is a web application's (its pictures come from the web app).</summary>
        public bool IsWebApp
        {
            get { return State.Contains("WebApp.Application") || State.Contains("IsWebApp"); }
        }

        /// <summary>True where the task took its order from Net2Retail (State "Net2Retail").</summary>
        public bool IsNet2RetailOrder()
        {
            return State.Contains("Net2Retail") && Convert.ToBoolean(State["Net2Retail"]);
        }

        /// <summary>The most the kiosk takes for one order; 0: no maximum.</summary>
        protected virtual decimal MaxPurchaseAmount
        {
            get { return Convert.ToDecimal(Cfg.GetDouble(MAX_PURCHASE_AMOUNT_KEY, "MaxPurchaseAmount", 0)); }
        }

        public bool MaxPurchaseAmountExceeded
        {
            get
            {
                decimal max = MaxPurchaseAmount;
                return max > 0 && MyPricingHelper.Total > max;
            }
        }

        public bool MaxPurchaseDialogShown { get; set; }

        public override void EnteringForm()
        {
            base.EnteringForm();
            MaxPurchaseDialogShown = false;
            LoadProducts();
        }

        /// <summary>The lines of the order as the pricing has them.</summary>
        protected void LoadProducts()
        {
            Products.Clear();
            for (int i = 0; i < LineItemCount; i++)
            {
                Products.Add(new OrderSummaryProductViewModel(MyPricingHelper[i].identifier, GetLineItemName(i), GetLineItemQuantity(i), GetLineItemAmountFormatted(i)));
            }
            RaisePropertyChanged("TotalAmountFormatted");
            RaisePropertyChanged("MaxPurchaseAmountExceeded");
        }

        public void PopulateUpsells()
        {
            Upsells.Clear();
            for (int i = 0; i < NumberOfPromos; i++)
            {
                Upsells.Add(new UpsellProductViewModel(GetPromoButtonText(i), GetPromoButtonGraphic(i), GetPromoButtonApplication(i)));
            }
            IsCrossSellEnabled = Upsells.Count > 0;
            UpsellsAvailable = Upsells.Count > 0;

            UpsellsChangedHandler handler = UpsellsLoaded;
            if (handler != null)
                handler();
        }

        /// <summary>The chosen upsell is added: its application is launched as the promotion button does.</summary>
        public void AddSelectedUpsell()
        {
            UpsellProductViewModel upsell = SelectedUpsell;
            if (upsell == null)
                return;

            AddSelectedUpsellHandler handler = AddSelectedUpsellChanged;
            if (handler != null)
                handler(upsell);
            PromoButtonPressed(upsell.Application);
        }

        /// <summary>Takes the products of the line out of the order (quantity 0: out of the cart) and prices it anew.</summary>
        public void DeleteProduct(OrderSummaryProductViewModel product)
        {
            if (product == null || string.IsNullOrEmpty(product.ProductId))
                return;

            RaiseShowPleaseWait();
            try
            {
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                MIKE mike = session == null ? null : session.GetBusinessObject("mike") as MIKE;
                if (mike == null)
                {
                    _logger.LogErr("FormOrderSummaryXLController.DeleteProduct --> no MIKE object; {0} stays in the order", product.ProductId);
                    return;
                }
                foreach (IProductInstance instance in mike.GetProducts(product.ProductId, null))
                {
                    instance.Quantity = 0;
                }
                LogAnalyticsRejectProduct();
                ProcessQuantityChanged();
            }
            finally
            {
                RaiseHidePleaseWait();
            }
        }

        /// <summary>The order changed: it is priced anew and its lines and totals shown again.</summary>
        public void ProcessQuantityChanged()
        {
            MyPricingHelper.Refresh();
            LoadProducts();

            QuantityChangedHandler handler = QuantityChanged;
            if (handler != null)
                handler();
        }

        public void LogAnalyticsRejectProduct()
        {
            TrackEvent(A_REJECT_PRODUCT);
        }

        public void LogAnalyticsNoThanks()
        {
            TrackEvent(A_NO_THANKS);
        }

        private void TrackEvent(string action)
        {
            IAnalytics analytics = AnalyticsHelper.GetAnalytics(State);
            if (analytics != null)
            {
                analytics.TrackEvent(State["application-name"] as string, A_VIEW, A_CATEGORY, action, A_VIEW);
            }
        }

        /// <summary>The customer asked about the order's discounts (LearnMoreList).</summary>
        public void ShowLearnMore()
        {
            LearnMoreHandler handler = LearnMore;
            if (handler != null)
                handler();
        }

        public void ResetUpsellList()
        {
            Upsells.Clear();
            SelectedUpsell = null;
            UpsellsAvailable = false;
        }

        public void ClearOutEverything()
        {
            ResetUpsellList();
            Products.Clear();
        }

        /// <summary>
        /// Tells the customer once that the order is over the maximum purchase amount; true when it did.
        /// </summary>
        public bool ShowMaxPurchaseAmountDialog()
        {
            if (MaxPurchaseDialogShown || !MaxPurchaseAmountExceeded)
                return false;

            MaxPurchaseDialogShown = true;
            MessageBoxModel model = new MessageBoxModel();
            model.ContentText = MediaSupport.Instance.GetTextStringSubst("FormOrderSummaryXL.MaxPurchaseAmountExceeded", PricingHelperFormat(MaxPurchaseAmount));
            model.Type = MessageWindowType.Ok;
            model.OkText = "Common.OK";

            ShowMessageBoxHandler handler = ShowMessageBox;
            if (handler != null)
                handler(model);
            return true;
        }

        private static string PricingHelperFormat(decimal amount)
        {
            return Velneto.PM.AppObjects.PricingHelper.FormatAmount(amount);
        }

        private void RaiseShowPleaseWait()
        {
            ShowPleaseWaitDialogHandler handler = ShowPleaseWait;
            if (handler != null)
                handler();
        }

        private void RaiseHidePleaseWait()
        {
            HidePleaseWaitDialogHandler handler = HidePleaseWait;
            if (handler != null)
                handler();
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propertyName);
        }
    }
}
