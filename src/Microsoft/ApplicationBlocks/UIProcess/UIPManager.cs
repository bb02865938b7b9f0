using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Starts and ends the UIP tasks. A task runs one navigation graph of the
	/// UIP configuration; it has a task id, a State and a Navigator, and its
	/// views show in a container of the graph's view manager. Listeners hear
	/// of launches and of the end of each task.
	/// </summary>
	public sealed class UIPManager
	{
		private delegate Guid StartNavigationTaskHandler(string navigationGraphName, ITask task);

		internal delegate void TaskCompletedHandler(Guid taskId);

		/// <summary>Raised by OnCompletion before the listeners hear of it (view managers forget the task's container).</summary>
		internal static event TaskCompletedHandler TaskCompleted;

		/// <summary>Gives the active view of the frontmost container (set by KioskFormViewManager).</summary>
		internal static ActiveViewHandler FrontmostActiveView;

		internal delegate IView ActiveViewHandler();

		private static Control _invokeControl;
		private static ArrayList _shutdownListeners = new ArrayList();
		private static ArrayList _launchListeners = new ArrayList();
		private static Hashtable _navigators = Hashtable.Synchronized(new Hashtable());	// task id -> Navigator

		private UIPManager()
		{
		}

		/// <summary>The control whose thread runs the views (the first container, by default).</summary>
		public static Control InvokeControl
		{
			get { return _invokeControl; }
			set { _invokeControl = value; }
		}

		/// <summary>True when the caller is not on the views' thread and must Invoke.</summary>
		public static bool InvokeRequired()
		{
			Control control = _invokeControl;
			return control != null && control.IsHandleCreated && control.InvokeRequired;
		}

		public static Guid StartNavigationTask(string navigationGraphName)
		{
			return StartNavigationTask(navigationGraphName, null);
		}

		/// <summary>
		/// Starts a task of the graph and shows its start view. The task id is
		/// task.Get(), or a new one given to task.Create when that is empty.
		/// </summary>
		public static Guid StartNavigationTask(string navigationGraphName, ITask task)
		{
			if (InvokeRequired())
			{
				return (Guid)_invokeControl.Invoke(new StartNavigationTaskHandler(StartNavigationTask),
					new object[] { navigationGraphName, task });
			}

			NavigationGraphSettings graph = UIPConfiguration.Config.GetNavigationGraphSettings(navigationGraphName);
			if (graph == null)
				throw new UIPException("UIP configuration: no navigation graph \"" + navigationGraphName + "\".");

			Guid taskId = task == null ? Guid.Empty : task.Get();
			if (taskId == Guid.Empty)
			{
				taskId = Guid.NewGuid();
				if (task != null)
					task.Create(taskId);
			}

			Navigator navigator = CreateNavigator(graph);
			State state = StateFactory.Load(navigationGraphName, taskId);
			state.NavigationGraph = navigationGraphName;
			navigator.CurrentState = state;
			_navigators[taskId] = navigator;
			navigator.StartTask(new TaskArgumentsHolder(task, null));
			return taskId;
		}

		private static Navigator CreateNavigator(NavigationGraphSettings graph)
		{
			if (graph.Navigator.Length == 0)
				return new Navigator(graph.Name);
			ObjectTypeSettings settings = UIPConfiguration.Config.GetObjectTypeSettings("navigator", graph.Navigator);
			if (settings == null)
				throw new UIPException("UIP configuration: navigator \"" + graph.Navigator + "\" of graph \"" + graph.Name + "\" is not among the object types.");
			return (Navigator)GenericFactory.Create(settings, new object[] { graph.Name });
		}

		public static void RegisterShutdownListener(IShutdownUIPListener listener)
		{
			lock (_shutdownListeners)
			{
				if (!_shutdownListeners.Contains(listener))
					_shutdownListeners.Add(listener);
			}
		}

		public static void RegisterLaunchListener(ILaunchUIPListener listener)
		{
			lock (_launchListeners)
			{
				if (!_launchListeners.Contains(listener))
					_launchListeners.Add(listener);
			}
		}

		public static void NotifyLaunchListeners(string name)
		{
			NotifyLaunchListeners(name, Guid.Empty);
		}

		/// <summary>Tells the launch listeners that something (a task, an app) was launched.</summary>
		public static void NotifyLaunchListeners(string name, Guid taskId)
		{
			ILaunchUIPListener[] listeners;
			lock (_launchListeners)
			{
				listeners = (ILaunchUIPListener[])_launchListeners.ToArray(typeof(ILaunchUIPListener));
			}
			foreach (ILaunchUIPListener listener in listeners)
				listener.UIPLaunched(name, taskId);
		}

		/// <summary>
		/// A task ended (its container calls this): forgets the task's container,
		/// navigator and state, then tells the shutdown listeners.
		/// </summary>
		public static void OnCompletion(State state, TaskEndOptions endOptions)
		{
			if (state == null)
				return;
			Guid taskId = state.TaskId;
			if (endOptions == null)
				endOptions = TaskEndOptions.EndTask;
			if (endOptions.NavigationGraphName == null)
				endOptions.NavigationGraphName = state.NavigationGraph;

			_navigators.Remove(taskId);
			TaskCompletedHandler taskCompleted = TaskCompleted;
			if (taskCompleted != null)
				taskCompleted(taskId);
			StateFactory.Remove(taskId);

			IShutdownUIPListener[] listeners;
			lock (_shutdownListeners)
			{
				listeners = (IShutdownUIPListener[])_shutdownListeners.ToArray(typeof(IShutdownUIPListener));
			}
			foreach (IShutdownUIPListener listener in listeners)
				listener.Shutdown(taskId, endOptions);
		}
	}
}
