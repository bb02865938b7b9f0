using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>A task that starts: its navigation graph and task id.</summary>
	public class StartTaskEventArgs : EventArgs
	{
		private string _navigationGraphName;
		private Guid _taskId;

		public StartTaskEventArgs(string navigationGraphName, Guid taskId)
		{
			_navigationGraphName = navigationGraphName;
			_taskId = taskId;
		}

		public string NavigationGraphName
		{
			get { return _navigationGraphName; }
		}

		public Guid TaskId
		{
			get { return _taskId; }
		}
	}
}
