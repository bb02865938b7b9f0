using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Controller of a setup screen: a kiosk form controller whose Action button saves and goes on
	/// ("continue"), and which the setup menus can also launch as a menu item (ILaunchUIP).
	/// </summary>
	public class SetupKioskFormController : KioskFormController, ILaunchUIP, ILaunchNameAssignable
	{
		private string _launchName;

		public SetupKioskFormController(Navigator navigator)
			: base(navigator)
		{
		}

		protected override string ActionNavigateValue
		{
			get { return "continue"; }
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
