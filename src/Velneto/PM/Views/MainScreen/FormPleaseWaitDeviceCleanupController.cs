/*
 * Runs a please-wait screen's task, which resets the devices through the device manager. Failures
 * are logged and not rethrown.
 */
using System;

using Velneto.PM.DeviceControllers;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DeviceManager;

namespace Velneto.PM.Views.MainScreen
{
    public class FormPleaseWaitDeviceCleanupController : FormPleaseWaitControllerBase
    {
        public FormPleaseWaitDeviceCleanupController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Any exception from the reset is caught here, so none leaves DoTask.
        /// </summary>
        protected override void DoTask(object sender, EventArgs args)
        {
            try
            {
                DeviceManager.Instance.ResetDevices();
            }
            catch (Exception ex)
            {
                // The logger is created only when a reset fails.
                Velneto.RetailPlatform.Logging.LoggingHelper logger =
                    new Velneto.RetailPlatform.Logging.LoggingHelper("DevCleanup");
                logger.LogErr("Exception thrown calling DeviceManager.ResetDevices(): " + ex.ToString());
            }
       }
    }
}
