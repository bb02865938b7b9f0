/*
 * Decides whether the CMS service workflow button may launch its UI process: it may only while the
 * enabler manager reports the CMS device as enabled.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.Views.Setup
{
    public class CMSServiceButtonController : GenericWorkflowButtonController
    {
        Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public CMSServiceButtonController(Navigator navigator)
            : base(navigator)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("CMSServiceButtonController");
        }

        public override bool CanLaunchUIP()
        {
            return EnablerManager.IsDeviceEnabled("CMS");
        }
    }
}
