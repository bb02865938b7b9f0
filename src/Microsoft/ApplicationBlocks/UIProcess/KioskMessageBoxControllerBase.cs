namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of the controllers of KioskMessageBox views. A button press
	/// navigates with the button's value from the view's "NavigationValues"
	/// attribute (comma separated, one per button), else with "continue".
	/// </summary>
	public abstract class KioskMessageBoxControllerBase : KioskFormController, KioskMessageBox.IController
	{
		protected KioskMessageBoxControllerBase(Navigator navigator) : base(navigator)
		{
		}

		public virtual void DialogButtonPressed(int index)
		{
			string navigateValue = "continue";
			ViewSettings settings = UIPConfiguration.Config.GetViewSettings(State.CurrentView);
			string values = settings == null ? "" : settings.Navigator.GetAttribute("NavigationValues", "");
			if (values.Length > 0)
			{
				string[] navValues = values.Split(',');
				if (index >= 0 && index < navValues.Length)
					navigateValue = navValues[index].Trim();
			}
			Navigate(navigateValue);
		}

		public virtual ViewChange ShouldShowView()
		{
			return ViewChange.AcceptShow;
		}
	}
}
