/*
 * Puts checkpointed values back into the navigator's current state, then navigates on with the
 * action value without showing a form.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.CommonForms
{
	internal class ControllerRecoverySetupForProductEdit : KioskFormController, IDummyController
	{
		public ControllerRecoverySetupForProductEdit(Navigator navigator) : base(navigator)
		{
		}

        public void ThinkAndNavigate(ViewSettings viewSettings)
		{
            // Restoring happens before Navigate, so the next view sees the restored values.
            CrashCheckpointSupport.Instance.RestoreStateValues(Navigator.CurrentState);
			Navigate(ActionNavigateValue);	
		}
	}
}
