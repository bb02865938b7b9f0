/*
 * A pass-through flow step: ThinkAndNavigate ignores the view settings it receives and always
 * navigates along the "continue" transition, so this step never varies.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Selection
{
	public class ControllerFlowBatchSelection : KioskFormController, IDummyController
	{
		#region IDummyController Interface

		public void ThinkAndNavigate (ViewSettings viewSettings)
		{
			Navigate ("continue");
		}

		#endregion

		public ControllerFlowBatchSelection (Navigator navigator) : base (navigator)
		{
		}
	}
}
