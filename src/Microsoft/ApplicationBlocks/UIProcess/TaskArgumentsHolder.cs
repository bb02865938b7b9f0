namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// What a task was started with; handed to each view's Initialize.
	/// </summary>
	public class TaskArgumentsHolder
	{
		private ITask _task;
		private object _taskArguments;

		public TaskArgumentsHolder(ITask task, object taskArguments)
		{
			_task = task;
			_taskArguments = taskArguments;
		}

		/// <summary>The task object given to StartNavigationTask (may be null).</summary>
		public ITask Task
		{
			get { return _task; }
		}

		/// <summary>Extra arguments of the task (may be null).</summary>
		public object TaskArguments
		{
			get { return _taskArguments; }
		}
	}
}
