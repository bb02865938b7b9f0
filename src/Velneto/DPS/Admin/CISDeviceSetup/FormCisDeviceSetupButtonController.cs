/*
 * Ties a workflow button's launch check to whether the enabler manager reports the "CIS" device
 * enabled.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.Admin.CISDeviceSetup
{
    public class FormCisDeviceSetupButtonController : GenericWorkflowButtonController
    {
        public FormCisDeviceSetupButtonController(Navigator navigator) : base(navigator) { }
       
        public override bool CanLaunchUIP()
        {
            bool bResult = false;

            // The false default is always replaced, so the result is exactly the enabler's answer.
            bResult = EnablerManager.IsDeviceEnabled("CIS");
            return bResult;
        }
    }
}
