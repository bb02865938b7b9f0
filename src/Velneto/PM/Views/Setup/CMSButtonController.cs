/*
 * Button controller that offers its workflow only when the CMS device is enabled and the CMS lock
 * agent helper says its GUI should be shown.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CMSSupport;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.ConfigMonitor;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
    public class CMSButtonController : GenericWorkflowButtonController
    {
        LoggingHelper _logger;

        public CMSButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("CMSButtonController");
        }

        public override bool CanLaunchUIP()
        {
           bool enabled = false;
           enabled = EnablerManager.IsDeviceEnabled("CMS");
           // The && short-circuits, so ShowGUI is not read at all when the CMS device is disabled.
           enabled = enabled && CMSLockAgentHelper.ShowGUI;
           return enabled;
        }
    }
}
