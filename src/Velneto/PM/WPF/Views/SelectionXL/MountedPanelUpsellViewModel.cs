using System.ComponentModel;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The inline upsell of the prints and enlargements screens: the offer of a picture as a mounted photo panel
    /// (a multi panel product), with its name, texts and price; the customer adds it to the cart or says no thanks
    /// </summary>
    public class MountedPanelUpsellViewModel : INotifyPropertyChanged
    {
        protected IMultiPanelProductInstance _prod;
        private readonly PricingHelper _pricingHelper;

        public MountedPanelUpsellViewModel(IMultiPanelProductInstance prod, PricingHelper pricingHelper)
        {
            _prod = prod;
            _pricingHelper = pricingHelper;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The panel product offered</summary>
        public IMultiPanelProductInstance MultiPanelProduct
        {
            get { return _prod; }
        }

        public PricingHelper PricingHelper
        {
            get { return _pricingHelper; }
        }

        /// <summary>The region of the picture the panel shows (in parts of the picture); the whole picture by default</summary>
        public System.Windows.Rect LayoutRoi { get; set; } = new System.Windows.Rect(0, 0, 1, 1);

        /// <summary>The text key of the offered product's name</summary>
        public virtual string UpsellProductTextTag
        {
            get { return MediaSupport.Instance.GetMetricOrEnglishKey(_prod.ProductID); }
        }

        public virtual string UpsellServiceLevelText
        {
            get { return ""; }
        }

        public virtual string UpsellMessageText
        {
            get { return ""; }
        }

        public virtual string UpsellMarketingText
        {
            get { return ""; }
        }

        public virtual string UpsellPickUpText
        {
            get { return ""; }
        }

        /// <summary>The offered product's price as shown; null when pricing is off</summary>
        public string Price
        {
            get { return GetPrice(); }
        }

        /// <summary>
        /// The unit price of the offered product at its destination, when pricing is enabled
        /// </summary>
        protected virtual string GetPrice()
        {
            string price = null;
            if (_pricingHelper != null && PricingHelper.PricingEnabled &&
                !_pricingHelper.GetUnitPrice(_prod.ProductID, _prod.ProductDestination, out price))
            {
                price = null;
            }
            return price;
        }

        protected void RaisePropertyChanged(string propName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
