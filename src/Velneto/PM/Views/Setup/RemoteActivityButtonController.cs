/*
 * A setup button whose availability depends on whether the AnyLab device enabler is on. Launching
 * is left to the base class.
 */
using Velneto.PM.Views.SelectionViews;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Setup
{
    public class RemoteActivityButtonController : GenericWorkflowButtonController
    {
        public RemoteActivityButtonController(Navigator navigator) : base(navigator)
        {

        }
        public override bool CanLaunchUIP()
        {
            bool result = false;
            // Availability comes from that one device enabler only, with no model or application
            // check.
            result = EnablerManager.IsDeviceEnabled("AnyLab");
            return result;
        }
       
    }
}
