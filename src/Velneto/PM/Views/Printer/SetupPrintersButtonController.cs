/*
 * A workflow button controller that allows launching only when the shared cabinet settings hold a
 * base cabinet ID.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.SelectionViews;

namespace Velneto.PM.Views.Printer
{
	public class SetupPrintersButtonController : GenericWorkflowButtonController
	{

		public SetupPrintersButtonController(Navigator navigator) : base(navigator)
		{

		}

		public override bool CanLaunchUIP()
		{
			CabinetSettings cabinetSettings = CabinetSettings.Instance;
			string id = cabinetSettings.BaseCabinetID;
			// A null or empty ID blocks the launch.
			return id != null && 0 < id.Length;
		}
	}
}
