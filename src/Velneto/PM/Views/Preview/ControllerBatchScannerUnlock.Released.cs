/*
 * Releases a shared batch document scanner and, if that works, leaves the view at once. When the
 * view starts, InitializeKioskFormView takes the name of the first healthy batch scanner from
 * RapidPrintScannerHelper and asks DeviceManager for that device. It unlocks the device only when
 * it is a shared capture device, and then returns Exit; in every other case the view stays with
 * Update. Any button press navigates to "continue", and the logger is created on first use.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;

using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using static Velneto.RetailPlatform.ShoppingCart.ProductInfo;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Preview
{
    class ControllerBatchScannerUnlock : KioskFormController, FormDialog.IController
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public ControllerBatchScannerUnlock(Navigator navigator)
			: base(navigator)
		{
		}

        #region FormDialog.IController Members
        public virtual ViewChange InitializeKioskFormView()
        {
            // Update is the fallback result: it stays when no scanner is found, when the lookup
            // throws, or when the device cannot be shared.
            ViewChange result = ViewChange.Update;
            Velneto.RetailPlatform.DocumentScanService.IDocumentScanCaptureDevice batchScanner = null;
            try
            {
                string scanDev = "";
                Velneto.RetailPlatform.Device.IDevice device = RapidPrintScannerHelper.Instance.GetFirstHealthyBatchScanner();
                if (null != device)
                {
                    scanDev = device.DeviceName;
                    // The cast throws if the named device is not a document scan capture device;
                    // the catch below logs that and leaves the scanner null.
                    batchScanner = (Velneto.RetailPlatform.DocumentScanService.IDocumentScanCaptureDevice)
                                   Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(scanDev);
                    Logger.LogInfo("scanDev: " + scanDev);
                }
                else
                {
                    Logger.LogWarn("No document scanners available - device name cannot be determined!");
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("Exception accessing the document scanner device, message = " + ex.ToString());
                batchScanner = null;
            }
                
            // Only a device that also supports shared capture can be unlocked here; any other
            // device leaves the result at Update.
            if ( batchScanner != null
              && batchScanner is Velneto.RetailPlatform.Device.ISharedCaptureDevice )
            {
                    ((Velneto.RetailPlatform.Device.ISharedCaptureDevice)batchScanner).UnLock();
                    result = ViewChange.Exit;
            }
            return result;
        }

        public virtual void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            Navigate("continue");
        }


        #endregion

        public virtual string[] GetMessageArgs()
        {
            string[] args = new string[1];
            args[0] = "?"; //service code unknown at this point

            return args;
        }

        #region Properties

        /// <summary>
        /// Created lazily on first access and then reused for the life of the controller.
        /// </summary>
        protected Velneto.RetailPlatform.Logging.LoggingHelper Logger
        {
            get
            {
                if (null == _logger)
                {
                    _logger = new Velneto.RetailPlatform.Logging.LoggingHelper(@"ControllerBatchScannerUnlock");
                }
                return _logger;
            }
        }
        #endregion
    }

}
