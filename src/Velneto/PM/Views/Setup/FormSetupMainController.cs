/*
 * Minimal setup menu controller whose EnteringForm does nothing. Entering the form therefore
 * leaves any history in State as it is, unlike in FormSetupTopMainController.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupMainController.
	/// </summary>
	public class FormSetupMainController : SetupKioskFormController, FormSetupMain.IController
	{
		public FormSetupMainController(Navigator navigator) : base(navigator)
		{}

		#region Controller methods
        public virtual void EnteringForm()
        {}
		#endregion
	}
}
