using System;
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of a view that is a UserControl. The view manager gives it its
	/// name, task, navigator and controller, then calls Initialize with the
	/// view's configuration.
	/// </summary>
	public class WindowsFormControlView : UserControl, IView
	{
		private string _viewName;
		private Guid _taskId;
		private Navigator _navigator;
		private ControllerBase _controller;

		public WindowsFormControlView()
		{
			ViewContext context = ViewContext.Take();
			if (context != null)
				SetContext(context);
		}

		internal void SetContext(ViewContext context)
		{
			_viewName = context.ViewName;
			_taskId = context.TaskId;
			_navigator = context.Navigator;
			_controller = context.Controller;
		}

		public ControllerBase Controller
		{
			get { return _controller; }
		}

		public string ViewName
		{
			get { return _viewName; }
		}

		public Guid TaskId
		{
			get { return _taskId; }
		}

		public Navigator Navigator
		{
			get { return _navigator; }
		}

		public virtual void Enable(bool enabled)
		{
			Enabled = enabled;
		}

		/// <summary>Called once after the view is created, with the view's configuration.</summary>
		public virtual void Initialize(TaskArgumentsHolder args, ViewSettings settings)
		{
		}
	}
}
