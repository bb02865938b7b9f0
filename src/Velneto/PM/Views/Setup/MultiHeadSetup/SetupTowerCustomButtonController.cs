/*
 * Decides whether the tower custom setup button may open its workflow by reading the shared
 * cabinet settings instance and allowing launch only when a base cabinet ID is set.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.ModuleSupport;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Summary description for SetupTowerCustomButtonController.
	/// </summary>
	public class SetupTowerCustomButtonController : GenericWorkflowButtonController
	{
		public SetupTowerCustomButtonController(Navigator navigator)
			: base(navigator)
		{
		}

		public override bool CanLaunchUIP()
		{
			CabinetSettings cabinetSettings = CabinetSettings.Instance;
			string cabinetId = cabinetSettings.BaseCabinetID;
			// A null ID or one of length zero returns false; any ID of one or more characters
			// returns true, even whitespace.
			return ( (null != cabinetId) && (0 < cabinetId.Length) );
		}
	}
}
