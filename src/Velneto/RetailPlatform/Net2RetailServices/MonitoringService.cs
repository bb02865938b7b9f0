/*
 * Checks device, module and capability reports and forwards each one as a web service request
 * through a shared request queue, waiting for its result. Each public Notify method first
 * validates its detail or product array with an internal Check helper, and only on SUCCESS calls a
 * private Do method. That method maps the platform enums to MonitoringService_v1_0 types, builds a
 * request with the configured submitter ID and country code, and blocks on
 * WebServiceRequestQueueManager. The last device status accepted by the service is kept in a
 * static field shared by every instance, so an unchanged device status is skipped unless forced.
 * The Notify methods report failure as ResultCode values; ParseModuleType instead throws.
 */
using System;
using System.Linq;

using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    public class MonitoringService : IMonitoringService
    {
        #region Statics
        public const string SERVICE_NAME = "MonitoringService";
        #endregion

        #region Locals
        private static Object mServiceLock = new Object();
        /// <summary>
        /// Static, so shared across all instances. It starts as UNDEFINED, which NotifyDeviceStatus
        /// rejects as input, so the first valid status can never match it and is always sent. It
        /// changes only in DoNotifyDeviceStatus after a SUCCESS result.
        /// </summary>
        private static DeviceStatus mLastDeviceStatus = DeviceStatus.UNDEFINED;
        /// <summary>
        /// Created lazily by the Log property, or replaced by SetTraceLoggingStubForUnitTesting.
        /// </summary>
        private static ITraceLoggingHelper mLog = null;
        #endregion

        #region c'tor/d'tor
        public MonitoringService() { }
        #endregion

        #region Public Interface
        /// <summary>
        /// Called from N2R_FL and N2R_FS to send updated device status information
        /// to net2 services...
        /// </summary>
        /// <param name="status"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        public ResultCode NotifyDeviceStatus(DeviceStatus status, StatusDetail[] details)
        {
            // Passes forceNotify as false, so a status equal to LastDeviceStatus is answered
            // locally with SUCCESS and no request is queued.
            return NotifyDeviceStatus(status, details, false);
        }

        /// <summary>
        /// Send the status of the device to the message broker... Optional
        /// param forceNotify can be set true to force the msg broker to write
        /// the status even if the pre- and post-status values may be the same.
        /// 
        /// Callers should generally avoid setting forceNotify to true...
        /// </summary>
        /// <param name="status"></param>
        /// <param name="details"></param>
        /// <param name="forceNotify"></param>
        /// <returns></returns>
        public ResultCode NotifyDeviceStatus(DeviceStatus status, StatusDetail[] details, bool forceNotify)
        {
            Log.LogDebug("Entering NotifyDeviceStatus (status = \"{0}\") (num details = {1}) (forceNotify = {2})",
                status, (null == details ? 0 : details.Length), forceNotify);
            // This initial value is what gets returned for an UNDEFINED status, because that
            // branch assigns nothing.
            ResultCode resCode = ResultCode.INVALID_DEVICE_STATUS;

            // Rejected before the duplicate check. DeviceStatus2String has no mapping for
            // UNDEFINED, so letting it through would only end in a caught exception and
            // INTERNAL_ERROR.
            if (status == DeviceStatus.UNDEFINED)
            {
                Log.LogErr("MonitoringService.NotifyDeviceStatus passed invalid status value: DeviceStatus.{0}", status);
            }
            else if (false == forceNotify && LastDeviceStatus == status)
            {
                // Here the details are neither checked nor sent, so new details that arrive with
                // an unchanged status are dropped unless forceNotify is true. Example: STARTED is
                // sent successfully, then STARTED arrives again with different details; the second
                // call returns SUCCESS without queuing a request.
                Log.LogInfo("MonitoringService.NotifyDeviceStatus called with status equalling the LastDeviceStatus ({0}).  No notification needed, returning.", LastDeviceStatus);
                resCode = ResultCode.SUCCESS;
            }
            else if (ResultCode.SUCCESS == (resCode = CheckStatusDetails(details)))
            {
                // Reached only when CheckStatusDetails returned SUCCESS. Otherwise the assignment
                // inside the condition leaves its failure code in resCode, and that code is
                // returned.
                resCode = DoNotifyDeviceStatus(status, details);
            }

            Log.LogDebug("Leaving NotifyDeviceStatus (result = {0})", resCode);
            return resCode;
        }

        /// <summary>
        /// Returns the device status of the last call to NotifyDeviceStatus
        /// that was passed on to the MessageBroker...
        /// </summary>
        public DeviceStatus LastDeviceStatus { get { return mLastDeviceStatus; } }

        /// <summary>
        /// Called from N2R_FL and N2R_FS to send updated module status information
        /// to net2 services...
        /// </summary>
        /// <param name="module"></param>
        /// <param name="status"></param>
        /// <param name="details"></param>
        /// <returns></returns>
        public ResultCode NotifyModuleStatus(ModuleType module, ModuleStatus status, StatusDetail[] details)
        {
            Log.LogDebug("Entering NotifyModuleStatus (module = \"{0}\") (status = \"{1}\") (num details = {2})",
                module, status, (null == details ? 0 : details.Length));
            // Overwritten right away by the result of CheckStatusDetails; it never reaches the
            // return as is.
            ResultCode resCode = ResultCode.INVALID_STATUS_DETAILS;

            // Unlike device status, nothing is remembered per module, so every valid call queues a
            // request even when the status is unchanged.
            if (ResultCode.SUCCESS == (resCode = CheckStatusDetails(details)))
            {
                resCode = DoNotifyModuleStatus(module, status, details);
            }

            Log.LogDebug("Leaving NotifyModuleStatus (result = {0})", resCode);
            return resCode;
        }


        /// <summary>
        /// Sort of a utility func that will return the ModuleType (enum) of a module type string...
        /// 
        /// THROWS ArgumentNullException and ArgumentException if unable to convert the type string...
        /// </summary>
        /// <param name="moduleType"></param>
        /// <returns></returns>
        public ModuleType ParseModuleType(string moduleType)
        {
            if (null == moduleType)
            {
                throw new ArgumentNullException("moduleType");
            }
            // Lowercasing makes the match case-insensitive. Example: "N2R-FS" becomes "n2r-fs" and
            // returns ModuleType.N2R_FS. ToLower uses the current culture.
            switch (moduleType.ToLower())
            {
                case "n2rfs":
                case "n2r-fs":
                case "n2r_fs":
                    return ModuleType.N2R_FS;
                case "n2rfl":
                case "n2r-fl":
                case "n2r_fl":
                    return ModuleType.N2R_FL;
            }
            // The empty string and any spelling not listed above end here.
            throw new ArgumentException("Unrecognized module type string \"" + moduleType + "\"", "moduleType");
        }


        /// <summary>
        /// Called from N2R_FL and N2R_FS to send capabilities information
        /// to net2 services...
        /// </summary>
        /// <param name="module"></param>
        /// <param name="products">
        /// This is a lumpy array.  PayByPin and PayByQR products are rolled into one
        /// ProductDetail...
        /// 
        ///     Fixed Payment     418000
        ///     Pay As You Go     418001
        ///     PIN-based         418103
        ///     QR Code           418203
        ///     
        /// Here are the rules:
        ///     If NEITHER 418103 nor 418203 are available, surpress both 418103/418203 products
        ///     If BOTH 418103 and 418203 are available, use the catalog code of 418103 (pass TWO product details)
        ///     If ONLY 418103 is available, use the catalog code of 418103 (surpress 418203)
        ///     If ONLY 418203 is available, use the catalog code of 418203 (surpress 418103)
        /// </param>
        /// <returns></returns>
        public ResultCode NotifyCapabilities(ModuleType module, ProductDetail[] products)
        {
            Log.LogDebug("Entering NotifyCapabilities (module = \"{0}\") (num products = {1})",
                module, (null == products ? 0 : products.Length));
            ResultCode resCode = ResultCode.INVALID_PRODUCT_DETAILS;    //So it doesn't appear uninitialized

            // The products array is forwarded with the same count and order it arrived with; this
            // method neither merges nor drops entries.
            if (ResultCode.SUCCESS == (resCode = CheckProductDetails(products)))
            {
                resCode = DoNotifyCapabilities(module, products);
            }

            Log.LogDebug("Leaving NotifyCapabilities (result = {0})", resCode);
            return resCode;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Lazily creates one logger on first use, and that logger is shared by the static helpers
        /// and all instances. Because it is created only while mLog is null, a stub installed
        /// beforehand is kept.
        /// </summary>
        private static ITraceLoggingHelper Log
        {
            get
            {
                if (null == mLog)
                {
                    mLog = new Logger("MonitoringService:");
                }
                return mLog;
            }
        }
        
        /// <summary>
        /// A null array and an empty array both pass. Every entry must be non-null with non-null
        /// Key and Val, while Description is optional. Checking stops at the first bad entry, and
        /// the entries before it have already been debug-logged. An empty Key or Val string passes,
        /// since only null is tested.
        /// </summary>
        internal static ResultCode CheckStatusDetails(StatusDetail[] details)
        {
            if (null == details)
            {
                // -- null is acceptable...
                return ResultCode.SUCCESS;
            }
            foreach (StatusDetail detail in details)
            {
                if (null == detail)
                {
                    Log.LogErr("Null StatusDetail in StatusDetail[]");
                    return ResultCode.INVALID_STATUS_DETAILS;
                }
                if (null == detail.Key)
                {
                    Log.LogErr("Null StatusDetail.Key");
                    return ResultCode.INVALID_STATUS_DETAILS;
                }
                if (null == detail.Val)
                {
                    Log.LogErr("Null StatusDetail.Val");
                    return ResultCode.INVALID_STATUS_DETAILS;
                }
                if (null != detail.Description)
                {
                    Log.LogDebug("StatusDetail[\"{0}\"] = \"{1}\" (Description = \"{2}\")", detail.Key, detail.Val, detail.Description);
                }
                else
                {
                    Log.LogDebug("StatusDetail[\"{0}\"] = \"{1}\"", detail.Key, detail.Val);
                }
            }
            return ResultCode.SUCCESS;
        }

        /// <summary>
        /// Requires every entry to be non-null with a non-empty CatalogProductCode; a null array
        /// passes. ProductIdentifier and ProductDetailStatus are not checked here. An unmapped
        /// status throws later in PackageProductList, and DoNotifyCapabilities turns that exception
        /// into INTERNAL_ERROR.
        /// </summary>
        internal static ResultCode CheckProductDetails(ProductDetail[] products)
        {
            if (null == products)
            {
                // -- null is acceptable...
                return ResultCode.SUCCESS;
            }
            foreach (ProductDetail detail in products)
            {
                if (null == detail)
                {
                    Log.LogErr("NUll ProductDetail in ProductDetail[]");
                    return ResultCode.INVALID_PRODUCT_DETAILS;
                }
                if (null == detail.CatalogProductCode)
                {
                    Log.LogErr("NUll CatalogProductCode in ProductDetail[]");
                    return ResultCode.INVALID_PRODUCT_DETAILS;
                }
                if (0 == detail.CatalogProductCode.Length)
                {
                    Log.LogErr("Empty string for CatalogProductCode in ProductDetail[]");
                    return ResultCode.INVALID_PRODUCT_DETAILS;
                }
            }
            return ResultCode.SUCCESS;

        }

        /// <summary>
        /// Maps the device status to the string the request carries; for example, STARTED becomes
        /// "ACTIVE". Any other value, UNDEFINED included, throws, and DoNotifyDeviceStatus catches
        /// that as INTERNAL_ERROR.
        /// </summary>
        internal static string DeviceStatus2String(DeviceStatus status)
        {
            switch (status)
            {
                case DeviceStatus.STARTING:
                    return "STARTUP";
                case DeviceStatus.STARTED:
                    return "ACTIVE";
                case DeviceStatus.SHUTTING_DOWN:
                    return "SHUTDOWN";
            }
            throw new Exception("Unrecognized DeviceStatus \"" + status.ToString() + "\" in MonitoringService.DeviceStatus2String");
        }

        /// <summary>
        /// Module status and capabilities use two distinct generated enum types, so each one gets
        /// its own mapper with the same two cases.
        /// </summary>
        internal static MonitoringService_v1_0.moduleStatusModule ModuleType2ModuleStatusModule(ModuleType module)
        {
            switch (module)
            {
                case ModuleType.N2R_FS:
                    return MonitoringService_v1_0.moduleStatusModule.N2RFS;
                case ModuleType.N2R_FL:
                    return MonitoringService_v1_0.moduleStatusModule.N2RFL;
            }
            throw new Exception("Unrecognized ModuleType \"" + module.ToString() + "\" in MonitoringService.ModuleType2ModuleStatusModule");
        }

        /// <summary>
        /// Same mapping as ModuleType2ModuleStatusModule, but onto the capabilities enum. It throws
        /// for any other ModuleType, and DoNotifyCapabilities catches that.
        /// </summary>
        internal static MonitoringService_v1_0.capabilitiesModule ModuleType2CapabilitiesModule(ModuleType module)
        {
            switch (module)
            {
                case ModuleType.N2R_FS:
                    return MonitoringService_v1_0.capabilitiesModule.N2RFS;
                case ModuleType.N2R_FL:
                    return MonitoringService_v1_0.capabilitiesModule.N2RFL;
            }
            throw new Exception("Unrecognized ModuleType \"" + module.ToString() + "\" in MonitoringService.ModuleType2CapabilitiesModule");

        }

        /// <summary>
        /// Only ENABLED and DISABLED map; any other value throws, and DoNotifyModuleStatus catches
        /// it as INTERNAL_ERROR.
        /// </summary>
        internal static MonitoringService_v1_0.moduleStatusStatus ModuleStatus2ModuleStatusStatus(ModuleStatus status)
        {
            switch (status)
            {
                case ModuleStatus.ENABLED:
                    return MonitoringService_v1_0.moduleStatusStatus.ENABLED;
                case ModuleStatus.DISABLED:
                    return MonitoringService_v1_0.moduleStatusStatus.DISABLED;
            }
            throw new Exception("Unrecognized ModuleStatus \"" + status.ToString() + "\" in MonitoringService.ModuleStatus2ModuleStatusStatus");
        }

        /// <summary>
        /// The two disabled states map to prefixed names. For example, DISABLED_AUTOMATICALLY
        /// becomes A_DISABLED and DISABLED_MANUALLY becomes M_DISABLED.
        /// </summary>
        internal static MonitoringService_v1_0.capabilitiesProductStatus ProductStatus2CapabilitiesProductStatus(ProductStatus productStatus)
        {
            switch (productStatus)
            {
                case ProductStatus.ACTIVE:
                    return MonitoringService_v1_0.capabilitiesProductStatus.ACTIVE;
                case ProductStatus.DISABLED_AUTOMATICALLY:
                    return MonitoringService_v1_0.capabilitiesProductStatus.A_DISABLED;
                case ProductStatus.DISABLED_MANUALLY:
                    return MonitoringService_v1_0.capabilitiesProductStatus.M_DISABLED;
            }
            throw new Exception("Unrecognized ProductStatus \"" + productStatus.ToString() + "\" in MonitoringService.ProductStatus2CapabilitiesProductStatus");

        }

        /// <summary>
        /// A null array becomes an empty one, so the result is never null. The rest copies
        /// Description, Key and Val one entry at a time, by reference. A null entry would throw
        /// NullReferenceException here, which is what CheckStatusDetails guards against.
        /// </summary>
        internal static MonitoringService_v1_0.deviceStatusDeviceStatusDetail[]
            PackageDeviceStatusDetails(StatusDetail[] details)
        {
            if (null == details)
            {
                return new MonitoringService_v1_0.deviceStatusDeviceStatusDetail[0];
            }
            MonitoringService_v1_0.deviceStatusDeviceStatusDetail[] dsArr
                = new MonitoringService_v1_0.deviceStatusDeviceStatusDetail[details.Length];
            for (int i = 0; i < details.Length; i++)
            {
                dsArr[i] = new MonitoringService_v1_0.deviceStatusDeviceStatusDetail();
                dsArr[i].description = details[i].Description;
                dsArr[i].key = details[i].Key;
                dsArr[i].value = details[i].Val;
            }
            return dsArr;
        }

        /// <summary>
        /// Same copy as PackageDeviceStatusDetails, but into the module status detail type; null
        /// input also gives an empty array.
        /// </summary>
        internal static MonitoringService_v1_0.moduleStatusModuleStatusDetail[]
            PackageModuleStatusDetails(StatusDetail[] details)
        {
            if (null == details)
            {
                return new MonitoringService_v1_0.moduleStatusModuleStatusDetail[0];
            }
            MonitoringService_v1_0.moduleStatusModuleStatusDetail[] dsArr
                = new MonitoringService_v1_0.moduleStatusModuleStatusDetail[details.Length];
            for (int i = 0; i < details.Length; i++)
            {
                dsArr[i] = new MonitoringService_v1_0.moduleStatusModuleStatusDetail();
                dsArr[i].description = details[i].Description;
                dsArr[i].key = details[i].Key;
                dsArr[i].value = details[i].Val;
            }
            return dsArr;
        }

        /// <summary>
        /// Builds one capabilitiesProduct per input entry, in the same order. ProductIdentifier
        /// goes to deviceCode and CatalogProductCode goes to externalCode.
        /// </summary>
        internal static MonitoringService_v1_0.capabilitiesProduct[] PackageProductList(ProductDetail[] products)
        {
            if (null == products)
            {
                return new MonitoringService_v1_0.capabilitiesProduct[0];
            }
            MonitoringService_v1_0.capabilitiesProduct[] retArray = new MonitoringService_v1_0.capabilitiesProduct[products.Length];
            for (int i = 0; i < products.Length; i++)
            {
                retArray[i] = new MonitoringService_v1_0.capabilitiesProduct();
                retArray[i].deviceCode = products[i].ProductIdentifier;
                retArray[i].externalCode = products[i].CatalogProductCode;
                retArray[i].status = ProductStatus2CapabilitiesProductStatus(products[i].ProductDetailStatus);
                // Marks status as present. Under the XmlSerializer *Specified convention, the
                // status value would otherwise be left out of the message.
                retArray[i].statusSpecified = true;
            }
            return retArray;
        }
        #endregion


        #region Private Impl
        /// <summary>
        /// AddAndWait blocks until the queued request is processed, and only after that is
        /// req.Result read. Any exception, including one thrown while building the request, is
        /// logged and reported as INTERNAL_ERROR.
        /// </summary>
        private ResultCode DoNotifyDeviceStatus(DeviceStatus status, StatusDetail[] details)
        {
            ResultCode rc = ResultCode.INTERNAL_ERROR;
            try
            {
                WebServiceRequest_NotifyDeviceStatus req = new WebServiceRequest_NotifyDeviceStatus(
                    IdentityHelper.ConfiguredSubmitterID,
                    IdentityHelper.ConfiguredCountryCode,
                    DeviceStatus2String(status),
                    details);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                rc = req.Result;
                if (ResultCode.SUCCESS == rc)
                {
                    // Recorded only on success. After a failed send the old value stays, so an
                    // identical retry is not taken for a duplicate and is sent again.
                    mLastDeviceStatus = status;
                }
            }
            catch (Exception e)
            {
                Log.LogException(e, "Unexpected exception in MonitoringService.DoNotifyDeviceStatus");
                rc = ResultCode.INTERNAL_ERROR;
            }
            return rc;
        }

        /// <summary>
        /// Same queue-and-wait pattern as DoNotifyDeviceStatus. Exceptions from the enum mappers
        /// are thrown inside the try block, so they come back as INTERNAL_ERROR.
        /// </summary>
        private ResultCode DoNotifyModuleStatus(ModuleType module, ModuleStatus status, StatusDetail[] details)
        {
            ResultCode rc = ResultCode.INTERNAL_ERROR;
            try
            {
                WebServiceRequest_NotifyModuleStatus req = new WebServiceRequest_NotifyModuleStatus(
                    IdentityHelper.ConfiguredSubmitterID,
                    IdentityHelper.ConfiguredCountryCode,
                    ModuleType2ModuleStatusModule(module), ModuleStatus2ModuleStatusStatus(status), details);
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                rc = req.Result;
            }
            catch (Exception e)
            {
                Log.LogException(e, "Unexpected exception in MonitoringService.DoNotifyModuleStatus");
                rc = ResultCode.INTERNAL_ERROR;
            }
            return rc;
        }

        /// <summary>
        /// PackageProductList runs inside the try block, so an unmapped ProductStatus ends as
        /// INTERNAL_ERROR instead of escaping NotifyCapabilities.
        /// </summary>
        private ResultCode DoNotifyCapabilities(ModuleType module, ProductDetail[] products)
        {
            ResultCode rc = ResultCode.INTERNAL_ERROR;
            try
            {

                WebServiceRequest_NotifyCapabilities req = new WebServiceRequest_NotifyCapabilities(
                    IdentityHelper.ConfiguredSubmitterID,
                    IdentityHelper.ConfiguredCountryCode,
                    ModuleType2CapabilitiesModule(module), PackageProductList(products));
                WebServiceRequestQueueManager.Instance.AddAndWait(req);
                rc = req.Result;
            }
            catch (Exception e)
            {
                Log.LogException(e, "Unexpected exception in MonitoringService.DoNotifyCapabilities");
                rc = ResultCode.INTERNAL_ERROR;
            }
            return rc;
        }
        #endregion

        #region Unit Test Support
        /// <summary>
        /// Replaces the shared static logger used by all instances and helpers. Passing null makes
        /// the next Log access create a fresh Logger.
        /// </summary>
        internal static void SetTraceLoggingStubForUnitTesting(ITraceLoggingHelper stub)
        {
            mLog = stub;
        }
        #endregion
    }
}
