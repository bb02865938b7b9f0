/*
 * Enables the Wi-Fi setup workflow button only when the "Wifi" device is enabled in the enabler
 * manager, with the rest of the launch behaviour coming from GenericWorkflowButtonController.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Network
{
    class SetupWifiButtonController : GenericWorkflowButtonController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator"></param>
        public SetupWifiButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        /// <summary>
        /// Whether can launch WIFI.
        /// </summary>
        /// <returns></returns>
        public override bool CanLaunchUIP()
        {
            // There is no local caching, so the result is whatever the enabler manager reports for
            // "Wifi" at call time.
            return EnablerManager.IsDeviceEnabled("Wifi");
        }
    }
}
