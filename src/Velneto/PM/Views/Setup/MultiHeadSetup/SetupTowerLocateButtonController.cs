using Velneto.RetailPlatform.Config;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Represents a button that launches tower locate setup.
	/// </summary>
    public class SetupTowerLocateButtonController : GenericWorkflowButtonController
    {
        public SetupTowerLocateButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            CabinetSettings cs = CabinetSettings.Instance;
            string baseCabinetID = cs.BaseCabinetID;
            if (baseCabinetID != null && baseCabinetID.Length > 0)
            {           
                // We support the tower locator feature when we have
                // cabinets connected
            	return true;
            }
            return false;
        }
    }
} // namespace Velneto.PM.Views.Setup.MultiHeadSetup
