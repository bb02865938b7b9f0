using System;
using System.Collections;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Keeps the State of each running task. Load returns the task's state,
	/// creating it (of the type the graph configures) the first time; a task's
	/// ITask.Create may fill it before the task's first view is shown.
	/// </summary>
	public sealed class StateFactory
	{
		private static Hashtable _states = Hashtable.Synchronized(new Hashtable());

		private StateFactory()
		{
		}

		public static State Load(string navigationGraphName, Guid taskId)
		{
			lock (_states.SyncRoot)
			{
				State state = (State)_states[taskId];
				if (state == null)
				{
					state = Create(navigationGraphName);
					state.TaskId = taskId;
					state.NavigationGraph = navigationGraphName;
					_states[taskId] = state;
				}
				return state;
			}
		}

		/// <summary>Forgets the state of a task that ended.</summary>
		public static void Remove(Guid taskId)
		{
			_states.Remove(taskId);
		}

		private static State Create(string navigationGraphName)
		{
			NavigationGraphSettings graph = UIPConfiguration.Config.GetNavigationGraphSettings(navigationGraphName);
			if (graph != null && graph.State.Length > 0)
			{
				ObjectTypeSettings settings = UIPConfiguration.Config.GetObjectTypeSettings("state", graph.State);
				if (settings == null)
					throw new Exceptions.UIPException("UIP configuration: state \"" + graph.State + "\" of graph \"" + navigationGraphName + "\" is not among the object types.");
				return (State)GenericFactory.Create(settings);
			}
			return new State();
		}
	}
}
