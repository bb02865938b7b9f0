using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.SelectionViews
{
	/// <summary>
	/// Controller of a menu button of the generic workflow menus (setup menus, order management...):
	/// the button can be pressed when CanLaunchUIP says so, and pressing it navigates with the button's
	/// launch name.
	/// </summary>
	public class GenericWorkflowButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
	{
		protected string _launchName;

		public GenericWorkflowButtonController(Navigator navigator)
			: base(navigator)
		{
		}

		#region ILaunchUIP Members

		public virtual bool CanLaunchUIP()
		{
			return true;
		}

		public virtual void LaunchUIP()
		{
			Navigate(_launchName);
		}

		#endregion

		#region ILaunchNameAssignable Members

		public string LaunchName
		{
			set { _launchName = value; }
		}

		#endregion
	}
}
