using System.Windows.Forms;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
	/// <summary>
	/// Summary description for FormSetupTopMainController.
	/// </summary>
	public class FormSetupTopMainController : SetupKioskFormController, FormSetupMain.IController
	{
		public FormSetupTopMainController(Navigator navigator) : base(navigator) { }

		#region Controller methods

		public virtual void EnteringForm()
		{
			Stack stack = base.State[ "history" ] as Stack;
			if (stack != null)
			{
				stack.Clear();
			} 
		}

		public override bool HandleStartOver ()
		{
			// go to start over exit, which will reset to main startup
			base.Navigator.Navigate("startover-exit");
			return true;
		}

		#endregion // Controller methods
	}
}
