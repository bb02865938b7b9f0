/*
 * Decides whether the resolve setup button may launch, based on the user mode and this machine's
 * multi-head role.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.PM.AppObjects;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.SettingsManifestManager;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
    public class SetupResolveButtonController : GenericWorkflowButtonController
    {
        public SetupResolveButtonController(Navigator navigator)
            : base(navigator)
        {
        }

        public override bool CanLaunchUIP()
        {
			bool canLaunch = false;
			// When the routing form user mode is enabled, canLaunch stays false and the button
			// never launches.
			if ( !Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED") )
			{
				// * We need to see if a host cabinet has been selected
				// * before allowing this option in the menu
				MultiHeadSettingHelper helper = MultiHeadSettingHelper.Instance;
				string hostCabName = helper.GetSystemNameFromCache(helper.ClusterKey, (int)MultiheadHelper.HostSlot);
				// Launch needs this machine to be a satellite and not the host, with a non-empty
				// system name cached for the cluster's host slot; a null or empty name blocks it.
				bool hostHasBeenSet = hostCabName != null && hostCabName.Length > 0;
				canLaunch = !MultiheadHelper.IsHost && MultiheadHelper.IsSatellite && hostHasBeenSet;
			}
			return canLaunch;
        }
    }
}
