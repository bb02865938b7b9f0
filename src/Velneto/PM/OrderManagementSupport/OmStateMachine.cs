using System;

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// The order-management states of an order's tasks (OmTaskInfo.State): flags, so that a caller tests a task
	/// against several final states at once.
	/// </summary>
	public class OmStateMachine
	{
		[Flags]
		public enum TaskStates
		{
			Completed = 1,
			Failed = 2,
			Canceled = 4
		}
	}
}
