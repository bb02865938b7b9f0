/*
 * Holds an editable copy of the gifting promise-time settings for the setup form. EnteringForm
 * copies the values from the GiftingPickupTimeHelper singleton into fields, and the form reads and
 * changes them through the properties. SaveSettings writes all of them back. Until SaveSettings is
 * called, edits stay in this controller and the singleton keeps its old values.
 */
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.PickupTime;

namespace Velneto.PM.Views.Setup.PhotoGifting
{
    public class FormSetupPromiseTimeController : SetupKioskFormController, FormSetupPromiseTime.IController
    {
        private LoggingHelper _logger;

        private bool _promiseTimeEnabled;
        private bool _sunDelivery;
        private bool _monDelivery;
        private bool _tueDelivery;
        private bool _wedDelivery;
        private bool _thuDelivery;
        private bool _friDelivery; 
        private bool _satDelivery;
        private int _shippingDays;
        private bool _addPickUpDay;
        /// <summary>
        /// Fixed at 21 and exposed only through the read-only MaxShippingDays. The ShippingDays
        /// setter here stores any value without comparing it to this limit.
        /// </summary>
        private int _maxShippingDays = 21;

        public FormSetupPromiseTimeController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormSetupPromiseTimeController");
        }

        /// <summary>
        /// Reloads from the singleton each time the form is entered, so unsaved edits from an
        /// earlier visit are discarded.
        /// </summary>
        public virtual void EnteringForm()
        {
            InitializeSettings();
        }
      
        public bool PromiseTimeEnabled
        {
            get { return _promiseTimeEnabled; }
            set { _promiseTimeEnabled = value; }
        }
        public bool SundayEnabled
        {
            get { return _sunDelivery; }
            set { _sunDelivery = value; }
        }
        public bool MondayEnabled
        {
            get { return _monDelivery; }
            set { _monDelivery = value; }
        }
        public bool TuesdayEnabled
        {
            get { return _tueDelivery; }
            set { _tueDelivery = value; }
        }
        public bool WednesdayEnabled
        {
            get { return _wedDelivery; }
            set { _wedDelivery = value; }
        }
        public bool ThursdayEnabled
        {
            get { return _thuDelivery; }
            set { _thuDelivery = value; }
        }
        public bool FridayEnabled
        {
            get { return _friDelivery; }
            set { _friDelivery = value; }
        }
        public bool SaturdayEnabled
        {
            get { return _satDelivery; }
            set { _satDelivery = value; }
        }
        public int ShippingDays
        {
            get { return _shippingDays; }
            set { _shippingDays = value; }
        }
        public int MaxShippingDays
        {
            get { return _maxShippingDays; }
        }
        public bool AddPickupDayEnabled
        {
            get { return _addPickUpDay; }
            set { _addPickUpDay = value; }
        }

        /// <summary>
        /// Valid when promise time is disabled or at least one delivery day is on. Example: enabled
        /// with all seven days off gives false. Disabled with all days off gives true. Enabled with
        /// only Friday on gives true.
        /// </summary>
        public bool VerifyValidSettings()
        {
            bool ok = _sunDelivery || _monDelivery || _tueDelivery || _wedDelivery || _thuDelivery || _friDelivery || _satDelivery ||!_promiseTimeEnabled;
            return ok;
        }

        /// <summary>
        /// Writes all ten values straight to the singleton. It does not call VerifyValidSettings
        /// itself, so an enabled setting with no delivery days is saved as is.
        /// </summary>
        public void SaveSettings()
        {
            GiftingPickupTimeHelper.Instance.Enabled = _promiseTimeEnabled;
            GiftingPickupTimeHelper.Instance.DeliverSunday = _sunDelivery;
            GiftingPickupTimeHelper.Instance.DeliverMonday = _monDelivery;
            GiftingPickupTimeHelper.Instance.DeliverTuesday = _tueDelivery;
            GiftingPickupTimeHelper.Instance.DeliverWednesday = _wedDelivery;
            GiftingPickupTimeHelper.Instance.DeliverThursday = _thuDelivery;
            GiftingPickupTimeHelper.Instance.DeliverFriday = _friDelivery;
            GiftingPickupTimeHelper.Instance.DeliverSaturday = _satDelivery;
            GiftingPickupTimeHelper.Instance.ShippingDays = _shippingDays;
            GiftingPickupTimeHelper.Instance.AddPickUpDayEnabled = _addPickUpDay;
        }

        /// <summary>
        /// Mirror of SaveSettings, reading the same ten singleton properties into the backing
        /// fields.
        /// </summary>
        private void InitializeSettings()
        {
            _promiseTimeEnabled = GiftingPickupTimeHelper.Instance.Enabled;
            _sunDelivery = GiftingPickupTimeHelper.Instance.DeliverSunday;
            _monDelivery = GiftingPickupTimeHelper.Instance.DeliverMonday;
            _tueDelivery = GiftingPickupTimeHelper.Instance.DeliverTuesday;
            _wedDelivery = GiftingPickupTimeHelper.Instance.DeliverWednesday;
            _thuDelivery = GiftingPickupTimeHelper.Instance.DeliverThursday;
            _friDelivery = GiftingPickupTimeHelper.Instance.DeliverFriday;
            _satDelivery = GiftingPickupTimeHelper.Instance.DeliverSaturday;
            _shippingDays = GiftingPickupTimeHelper.Instance.ShippingDays;
            _addPickUpDay = GiftingPickupTimeHelper.Instance.AddPickUpDayEnabled;
        }
    }
}
