using System;

using System.Collections;


using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;

using Velneto.PM.Common.Session;

using Velneto.PM.KioskMenuManagement;

using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.DestinationSupport;

using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class PrintScanningAppController : ApplicationControllerBase
    {
        protected Hashtable _productCategories;

        public PrintScanningAppController()
            : base()
        {
            _productCategories = new Hashtable();
        }//PrintScanningAppController

        #region overridden methods

        /// <summary>
        /// Base class override
        /// </summary>
        protected override void SetStateValues(State state)
        {
            base.SetStateValues(state);

            state["base-application-name"] = state["application-name"];
            
            // Since SetStateVarsForBatch() can set the destination to '4x6' for BTC mode,
            // which will also change the DefaultProduct setting to 'Standard',
            // we need to store the original and overridden destination for reference later on.
            state["default-product"] = DefaultProduct;

            if (state["output-immediacy"] != null && state["output-immediacy"].Equals("btc-thermal"))
            {
                state["default-product"] = "4x6";
            }

            // This is needed to skip a screen in the FlowControl.
            // Previously it was set to True in the Z_PrintScanningAppController - 
            // but it has been moved here to avoid potential missing variables if the application is disabled.
            state["FormUseSameMedia.Bypass"] = "true";

            //grab products availability cache
            ArrayList cacheList = AvailabilityInformationCache.GetKeysStartingWithPrefix("prodcats:");
            _productCategories.Clear();
            foreach(string key in cacheList)
            {
                _productCategories.Add(key, AvailabilityInformationCache.GetBool(key));
            }
           
            state["product-categories-availability"] = _productCategories;
            string destinationType = GetDestinationType(state);
            if ( null != destinationType )
                state["btc-destination"] = destinationType;
        }
       


        /// <summary>
        /// Provides information about configuration settings.  If the specified <paramref name="valName"/>
        /// is null or an empty string, an <see cref="ArgumentNullException"/> is thrown.  If the controller
        /// doesn't handle the pattern, the request is deferred to the base class' implementation.  
        /// </summary>
        /// <param name="valName">the setting name or pattern for which information is being requested</param>
        /// <returns>the requested setting</returns>
        public override string this[string valName]
        {
            get
            {
                switch (valName)
                {
                    case "BrandingSuffix":
                        return "";
                    default:
                        return base[valName];
                }
            }
        }   // this

        public override void TaskInitialize(Guid taskId)
        {
            PrepThePrintScanner();

            base.TaskInitialize(taskId);
        }   // TaskInitialize

        #endregion overridden methods

        protected string GetDestinationType(Microsoft.ApplicationBlocks.UIProcess.State state)
        {
            String destinationType = "";

            // Determine which device handles the request
            String mode = state["application-mode"] as String;
            String immediacy = state["output-immediacy"] as String;
            if (mode != null && mode == "batch")
            {
                if (immediacy != null && immediacy == "btc-thermal")
                    destinationType = "btcThermal";
                else if (immediacy != null && immediacy == "btc-lab")
                    destinationType = "btcLab";
            }
            return destinationType;
        }

        /// <summary>
        /// determination of whether a PS app is enabled
        /// which equals the evaluation of earlier determinations of whether
        /// the application is enabled for the purpose of display, user lock-out,
        /// and core applications.
        /// </summary>
        protected override bool CheckContent()
        {
            String appmode = _settings["State\\application-mode"];
            if (appmode != null && appmode.Equals("batch"))
            {
                string defaultProduct = DefaultProduct;
                string immediacy = _settings["State\\output-immediacy"];
                if (immediacy != null && immediacy.Equals("btc-thermal"))
                {
                    defaultProduct = "4x6";
                }
                string paramMT = _settings["State\\media-type"];
                if (paramMT == null)
                {
                    paramMT = "";
                }
                string paramDest = _settings["State\\Destination"];
                if (paramDest == null)
                {
                    paramDest = "";
                }

                string availkey = "BatchdefaultScan:" + defaultProduct + ":" + paramMT + ":" + paramDest;
                if (AvailabilityInformationCache.Contains(availkey))
                {
                    return AvailabilityInformationCache.GetBool(availkey);
                }

                string[] categories = { defaultProduct };
                Hashtable attributes = new Hashtable(1);
                if (paramMT.Length > 0)
                    attributes.Add(eDestinationProperty.MediaType, paramMT);
                if (paramDest.Equals("BehindTheCounterThermal"))
                    attributes.Add(eDestinationProperty.UseThermal, "true");

                bool avail = true;
                ProductSelectionList prods = ProductSupportMgr.Mgr.GetProducts(
                                            null,
                                            null,
                                            null,
                                            null,
                                            0, // output immediacy
                                            null,   // Offered restriction
                                            attributes,
                                            categories,
                                            true);  // category mode
                if (null == prods || 0==prods.Count)
                {
                    avail = false;
                }
                AvailabilityInformationCache.SetBool(availkey, avail);
                return avail;
            }
            else
            {
                return base.CheckContent();
            }
        }

        /// <summary>
        /// Initializes a wake-up call to the print scanner device.
        /// </summary>
        private void PrepThePrintScanner()
        {
            Velneto.RetailPlatform.Device.IDevice printScannerDevice = null;

            try
            {
                printScannerDevice = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");

                printScannerDevice.PrepForUsage();
            }

            catch (Exception exception)
            {
                string exceptionMessage = "PrintScanningAppController::PrepThePrintScanner() - Cannot access the the print scanner.  Exception:" + exception;

                _log.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error,
                                    Velneto.RetailPlatform.Logging.EventCategory.DeviceStatus,
                                    exceptionMessage);
            }
        }
    }
}
