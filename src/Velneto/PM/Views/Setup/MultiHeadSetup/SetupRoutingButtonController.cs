/*
 * Decides whether the routing setup button may open its workflow by adding two checks to the base
 * workflow button controller: a user-mode flag and a multi-head condition.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ModuleSupport;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for SetupRoutingButtonController.
	/// </summary>
	public class SetupRoutingButtonController : GenericWorkflowButtonController
	{
		
		public SetupRoutingButtonController(Navigator navigator)
			: base(navigator)
		{
		}

		public override bool CanLaunchUIP()
		{
			// Both must hold, so a single-kiosk setup returns false even when the flag is enabled.
			return UserModeSettings.IsEnabled("UM_ROUTING_FORM_ENABLED") && !Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.IsSingleKiosk;
		}
	}
}
