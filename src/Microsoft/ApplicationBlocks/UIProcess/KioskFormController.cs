namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Controller of a kiosk view. The view hands it the container's Action,
	/// Previous, Start Over and Timeout events: Action navigates with
	/// ActionNavigateValue, Previous with "previous"; Start Over and Timeout
	/// end the task.
	/// </summary>
	public class KioskFormController : ControllerBase,
		IKioskActionHandler,
		IKioskPreviousHandler,
		IKioskStartOverHandler,
		IKioskTimeoutHandler
	{
		public KioskFormController(Navigator navigator) : base(navigator)
		{
		}

		/// <summary>The navigate value of the Action button.</summary>
		protected virtual string ActionNavigateValue
		{
			get { return "action"; }
		}

		public virtual void HandleAction()
		{
			Navigate(ActionNavigateValue);
		}

		public virtual void HandlePrevious()
		{
			Previous();
		}

		/// <summary>Navigates back, as the Previous button does.</summary>
		public void Previous()
		{
			Navigate("previous");
		}

		public virtual bool HandleStartOver()
		{
			EndTask(TaskEndOptions.EndStartOver);
			return true;
		}

		public virtual void HandleTimeout()
		{
			EndTask(TaskEndOptions.EndTimeout);
		}

		/// <summary>Navigates on from a view that is being shown (see Navigator.Redirect).</summary>
		protected void Redirect(string navigateValue)
		{
			Navigator.Redirect(navigateValue);
		}

		/// <summary>True while this controller's view is the active view of the frontmost container.</summary>
		public bool IsActiveController
		{
			get
			{
				UIPManager.ActiveViewHandler frontmostActiveView = UIPManager.FrontmostActiveView;
				IView view = frontmostActiveView == null ? null : frontmostActiveView();
				return view != null && view.Controller == this;
			}
		}
	}
}
