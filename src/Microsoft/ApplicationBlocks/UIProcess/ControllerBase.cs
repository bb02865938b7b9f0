namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of the views' controllers: the task's navigator and state.
	/// </summary>
	public class ControllerBase
	{
		private Navigator _navigator;

		public ControllerBase(Navigator navigator)
		{
			_navigator = navigator;
		}

		public Navigator Navigator
		{
			get { return _navigator; }
		}

		/// <summary>Gives a controller made without a navigator (e.g. for a preview) its navigator.</summary>
		protected void SetNavigator(Navigator navigator)
		{
			_navigator = navigator;
		}

		/// <summary>The task's state (null without a navigator).</summary>
		public State State
		{
			get { return _navigator == null ? null : _navigator.CurrentState; }
		}

		/// <summary>Goes to the view that the current node maps navigateValue to.</summary>
		protected virtual void Navigate(string navigateValue)
		{
			_navigator.Navigate(navigateValue);
		}

		/// <summary>Goes to the view that the current node maps the state's NavigateValue to.</summary>
		protected virtual void Navigate()
		{
			Navigate(State.NavigateValue);
		}

		/// <summary>Ends the task: its container closes and UIPManager.OnCompletion runs.</summary>
		public void EndTask(TaskEndOptions endOptions)
		{
			if (endOptions.NavigationGraphName == null)
				endOptions.NavigationGraphName = Navigator.Name;
			Navigator.ViewManager.EndTask(State.TaskId, endOptions);
		}
	}
}
