using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
namespace Velneto.PM.Views.HubAndSpoke
{
	/// <summary>
    /// Summary description for SetupHubAndSpokeThermalButtonController.
	/// </summary>
    class SetupHubAndSpokeThermalButtonController : GenericWorkflowButtonController
    {
        public SetupHubAndSpokeThermalButtonController(Navigator navigator) : base(navigator)
        {
        }

        #region Public Methods

        ///<summary>
        ///This function checks if the HUB And Spoke device is enabled
        ///</summary>
        ///<returns>
        ///true- If CanLaunchUIP is true
        ///false- Otherwise
        ///</returns>
        public override bool CanLaunchUIP()
        {
            bool retVal = EnablerManager.IsDeviceEnabled("Spoke");
            return retVal;
        }
        #endregion Public Methods

    }
}
