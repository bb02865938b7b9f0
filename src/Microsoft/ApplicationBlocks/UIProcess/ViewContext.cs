using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// What a view gets from the view manager that creates it: its name, task,
	/// navigator and controller. The view manager sets Pending just before it
	/// calls the view's constructor, so that the view has them already while
	/// it constructs; the first view constructor that runs takes it.
	/// </summary>
	internal class ViewContext
	{
		[ThreadStatic]
		private static ViewContext _pending;

		public readonly string ViewName;
		public readonly Guid TaskId;
		public readonly Navigator Navigator;
		public readonly ControllerBase Controller;

		public ViewContext(string viewName, Guid taskId, Navigator navigator, ControllerBase controller)
		{
			ViewName = viewName;
			TaskId = taskId;
			Navigator = navigator;
			Controller = controller;
		}

		public static ViewContext Pending
		{
			get { return _pending; }
			set { _pending = value; }
		}

		/// <summary>Returns the pending context and clears it.</summary>
		public static ViewContext Take()
		{
			ViewContext context = _pending;
			_pending = null;
			return context;
		}
	}
}
