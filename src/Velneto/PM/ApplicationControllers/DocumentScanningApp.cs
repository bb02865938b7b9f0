/*
 * Document scanning controller that wakes the print scanner device before the base task
 * initialization runs. Its default product is read straight from state, and its on-ramp mode is
 * fixed to "Docscan_Text". It inherits the document content and cart checks unchanged.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Device;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class DocumentScanningAppController : DocumentApplicationControllerBase
    {
        protected override string OnRampEnhanceMode
        {
            get
            {
                return "Docscan_Text";
            }
        }

        protected override string DefaultProduct
        {
            get
            {
                // There is no fallback, so this is null when the state lacks a default-product
                // value.
                string defaultProductID = _settings["State\\default-product"]; 
                return defaultProductID;
            }
        }
        
        public override void TaskInitialize(Guid taskId)
        {
            // The scanner is prepared before base initialization, and a failure to reach it does
            // not stop the task from starting.
            PrepThePrintScanner();
            base.TaskInitialize(taskId);
        }

        #region Override ApplicationControllerBase Methods
       

        protected override bool CheckOther()
        {
            // Adds nothing to the document rule, which hides the option once any product is
            // selected.
            return base.CheckOther();
            
        }
        #endregion

        #region Other Private Methods
        private void PrepThePrintScanner()
        {
            //Instantiate the scanner device.  Give a big "shake and wake" to combat a potential standby event
            IDevice devScanner = null;
            try 
            {
                // Any exception, including one from a device that cannot be obtained, is caught
                // below and logged as a device-status error event.
                devScanner = DeviceManager.Instance.GetDevice("PRINTSCANNERDEVICE");
                devScanner.PrepForUsage();
            }
            catch (Exception Ex)
            {
                string logMsg = "PrintScanningAppController::PrepThePrintScanner() - Cannot access the the print scanner.  Exception:" + Ex;
                _log.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, logMsg);
            }
        }
        #endregion

    }
}
