using System.Windows.Forms;

using Velneto.RetailPlatform.Config;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Represents a button that launches sharing setup.
	/// </summary>
    public class SetupSharingButtonController : GenericWorkflowButtonController
    {
        public SetupSharingButtonController(Navigator navigator) : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
            if (Sysver.IsMonty || Sysver.IsSlim ||
                MultiHeadSettingHelper.Instance.getTypeValue() == "Satellite")
            {
                // Sharing can never be changed on Monty
                return false;
            }

            return true;
        }
    }
} // namespace Velneto.PM.Views.Setup.MultiHeadSetup
