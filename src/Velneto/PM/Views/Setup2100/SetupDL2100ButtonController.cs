/*
 * Workflow button controller that allows its process to launch only while the enabler manager
 * reports the "2100DeviceSetup" application as enabled. The check is made on each call, not
 * cached. The constructor only hands the navigator to the base class.
 */
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.EnablerManagement;


namespace Velneto.PM.Views.Setup2100
{
    public class SetupDL2100ButtonController : GenericWorkflowButtonController
    {

        #region Public methods

        public override bool CanLaunchUIP()
        {
            bool enableSetup2100 = false;

            enableSetup2100 = EnablerManager.IsApplicationEnabled("2100DeviceSetup");

            return enableSetup2100;
        }

        #endregion

        #region Constructors

        public SetupDL2100ButtonController(Navigator navigator)
            :
            base(navigator)
        {
        }

        #endregion
    }
}
