using System;
using BravoNex;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Input
{
    /// <summary>
    /// The state of a customer's CRIB order as the CRIB order check (FormCheckCRIBOrderController) sees it.
    /// </summary>
    public enum CribStatus
    {
        NA,
        InProgress,             // still arriving or being made: not to be claimed yet
        Error,
        Claimed,                // a kiosk has begun to claim it
        Complete,               // claimed and done already
        Complete_And_Claimable  // arrived, waiting for its customer
    }

    /// <summary>
    /// The session's CRIB order helper (business object "crib-orders"): the CRIB orders (orders sent to the kiosk from the
    /// web, to be claimed by their customer's ID) of the CRIB device, the device named by CribService\Settings DeviceName
    /// (default CribDevice) that answers as the crib manager (IEKCRetailCribManager2: requests by customer, their state
    /// and COS order file). The crib manager's remote service is on CribService\Settings Host (default: this machine).
    /// </summary>
    public class CRIBHelper
    {
        private const string SettingsKey = "CribService\\Settings";

        private readonly LoggingHelper _logger = new LoggingHelper("CRIBHelper");
        private string _orderIdCookie;      // the request of the customer ID last looked up
        private string _claimedCustomerId;  // the customer whose request this session claims

        /// <summary>The order is claimed through the crib manager's remote service (into BoOrderId) rather than its COS file.</summary>
        public bool UseRemote { get; set; }

        /// <summary>The session's order (business objects) that a remote claim fills.</summary>
        public int BoOrderId { get; set; }

        public string GetCribDeviceName()
        {
            return Cfg.GetString(SettingsKey, "DeviceName", "CribDevice");
        }

        public string GetCribHost()
        {
            return Cfg.GetString(SettingsKey, "Host", Environment.MachineName);
        }

        public IDevice GetCribDevice()
        {
            IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(GetCribDeviceName());
            if (device == null)
            {
                throw new Exception("CRIBHelper: the CRIB device " + GetCribDeviceName() + " is not there");
            }
            return device;
        }

        /// <summary>The CRIB device is there, healthy and answers as the crib manager.</summary>
        public bool IsCRIBDevHealthy()
        {
            IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(GetCribDeviceName());
            return device != null && device.DeviceHealthy && device is IEKCRetailCribManager2;
        }

        public bool AnyCribOrders()
        {
            return GetRequests(CribRequestFilter.ERF_ALL, null).Length > 0;
        }

        /// <summary>Some request is the customer's; it becomes the order ID cookie.</summary>
        public bool ValidateCustomerID(string customerId)
        {
            string[] requests = GetRequests(CribRequestFilter.ERF_BY_CUSTOMER_ID, customerId);
            _orderIdCookie = requests.Length > 0 ? requests[0] : null;
            return _orderIdCookie != null;
        }

        public string GetOrderIdCookie()
        {
            return _orderIdCookie;
        }

        /// <summary>This session has begun to claim the customer's order already.</summary>
        public bool ActivlyWorkingOnOrder(string customerId)
        {
            return customerId != null && customerId == _claimedCustomerId;
        }

        /// <summary>The customer's order holds a biometric ID photo product.</summary>
        public bool IsBiometricIDPhotoOrder(string customerId)
        {
            if (!ValidateCustomerID(customerId))
            {
                return false;
            }
            object[] products = CribService.get_ProductList(_orderIdCookie) as object[];
            if (products != null)
            {
                foreach (object product in products)
                {
                    if (product is string && ((string)product).IndexOf("biometric", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public CribStatus GetOrderStatus(string customerId)
        {
            if (!ValidateCustomerID(customerId))
            {
                return CribStatus.NA;
            }
            int transitionCode = 0;
            string transitionMessage = null;
            CribState state = CribService.GetOrderState(_orderIdCookie, ref transitionCode, ref transitionMessage);
            switch (state)
            {
                case CribState.ECS_HELD:
                    return CribStatus.Complete_And_Claimable;
                case CribState.ECS_CLAIMED:
                    return CribStatus.Claimed;
                case CribState.ECS_DONE:
                    return CribStatus.Complete;
                case CribState.ECS_ERROR:
                case CribState.ECS_PURGED:
                    _logger.LogErr("GetOrderStatus: CRIB order {0} in error ({1}): {2}", _orderIdCookie, transitionCode, transitionMessage);
                    return CribStatus.Error;
                default:
                    return CribStatus.InProgress;
            }
        }

        /// <summary>The order is made at the kiosk (a lab order is not claimed here).</summary>
        public bool SupportsClaiming(string orderIdCookie)
        {
            return orderIdCookie != null && CribService.GetRequestedMedia(orderIdCookie) != CribMedia.ECM_LAB;
        }

        public string GetTheCOSFilename(string orderIdCookie)
        {
            return CribService.GetCOSFileName(orderIdCookie);
        }

        /// <summary>The session claims the order of the customer ID last looked up.</summary>
        public void BeginClaimingOrder()
        {
            if (_orderIdCookie == null)
            {
                throw new Exception("CRIBHelper.BeginClaimingOrder: no CRIB order to claim");
            }
            _claimedCustomerId = CribService.get_ConsumerID(_orderIdCookie);
            _logger.LogInfo("BeginClaimingOrder: CRIB order {0} of customer {1}", _orderIdCookie, _claimedCustomerId);
        }

        /// <summary>The remote claim: the crib manager releases the order into the session's order BoOrderId.</summary>
        public void BeginClaimingOrderSynchronous()
        {
            BeginClaimingOrder();
            CribService.ReleaseRequestWithAttributes(_orderIdCookie, new string[] { "RPOrderId" }, new object[] { BoOrderId });
        }

        private IEKCRetailCribManager2 CribService
        {
            get
            {
                IEKCRetailCribManager2 service = GetCribDevice() as IEKCRetailCribManager2;
                if (service == null)
                {
                    throw new Exception("CRIBHelper: the CRIB device " + GetCribDeviceName() + " is no crib manager");
                }
                return service;
            }
        }

        private string[] GetRequests(CribRequestFilter filter, string value)
        {
            object[] requests = CribService.GetRequests(filter, value) as object[];
            if (requests == null)
            {
                return new string[0];
            }
            return Array.ConvertAll(requests, r => (string)r);
        }
    }
}
