/*
 * Keeps one container per task, keyed by task id, creating it and its views on first activation
 * from the graph's view settings. A static list shared by every manager orders all containers with
 * the front one last. The static constructor hands UIPManager the lookup of that front container's
 * active view. A task's end, through UIPManager.TaskCompleted or the container's Closed event,
 * drops the container from both collections and brings the next one forward if it was in front.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Shows the views of a navigation graph: one KioskFormContainer per task,
	/// holding the task's views (created from the configuration on first use).
	/// It also knows which task's container is in front.
	/// </summary>
	public class KioskFormViewManager : IViewManager, IViewManager2
	{
		/// <summary>
		/// Matches the four-argument ActivateView so that a call from another thread can be re-sent
		/// through Control.Invoke.
		/// </summary>
		private delegate void ActivateViewHandler(string previousView, string view, Navigator navigator, TaskArgumentsHolder args);

		// containers of all view managers, the frontmost last
		private static ArrayList _containerOrder = new ArrayList();

		/// <summary>This manager's containers, keyed by task id.</summary>
		protected Hashtable _activeKioskFormContainers = new Hashtable();

		/// <summary>
		/// The graph's nodes; their view names select the ViewSettings handed to each new
		/// container.
		/// </summary>
		private NodeSettings[] _nodes;
		/// <summary>
		/// Per task id, a table of name to value filled by StoreProperty and dropped when the task
		/// ends.
		/// </summary>
		private Hashtable _properties = new Hashtable();

		static KioskFormViewManager()
		{
			// Runs once before the class is first used, so the lookup is in place before any
			// manager or container exists.
			UIPManager.FrontmostActiveView = new UIPManager.ActiveViewHandler(GetFrontmostActiveView);
		}

		public KioskFormViewManager(NodeSettings[] nodes)
		{
			_nodes = nodes;
			// Every manager subscribes, so each hears every task's completion; TaskEnded ignores
			// tasks it holds no container for.
			UIPManager.TaskCompleted += new UIPManager.TaskCompletedHandler(TaskEnded);
		}

		private static IView GetFrontmostActiveView()
		{
			KioskFormContainer front = FrontmostContainer;
			return front == null ? null : front.GetActiveView();
		}

		/// <summary>Makes the container of a new task; derived managers make their own kind.</summary>
		protected virtual KioskFormContainer CreateKioskFormContainer(ViewSettings[] viewSettings, Navigator navigator)
		{
			return new KioskFormContainer(viewSettings, navigator);
		}

		#region Front container

		/// <summary>The container in front (the last shown or brought to front), or null.</summary>
		public static KioskFormContainer FrontmostContainer
		{
			get
			{
				// Locked because the list is shared by all managers.
				lock (_containerOrder)
				{
					// The last entry is the front: for the order [A, B], B is returned.
					return _containerOrder.Count == 0 ? null : (KioskFormContainer)_containerOrder[_containerOrder.Count - 1];
				}
			}
		}

		public static bool IsTaskContainerInFront(Guid taskId)
		{
			KioskFormContainer front = FrontmostContainer;
			return front != null && front.TaskId == taskId;
		}

		/// <summary>Brings the container of the task to the front (nothing if the task has none).</summary>
		public static void BringTaskContainerToFront(Guid taskId)
		{
			KioskFormContainer container = null;
			lock (_containerOrder)
			{
				// There is no break, so the match nearest the end of the list, i.e. nearest the
				// front, is the one kept.
				foreach (KioskFormContainer c in _containerOrder)
				{
					if (c.TaskId == taskId)
						container = c;
				}
			}
			if (container != null)
				BringToFront(container);
		}

		private static void BringToFront(KioskFormContainer container)
		{
			// Read before reordering so the old front can be told it lost the front; returning
			// early spares the container those calls on itself.
			KioskFormContainer front = FrontmostContainer;
			if (front == container)
				return;
			lock (_containerOrder)
			{
				// Remove then Add moves the container to the end; ArrayList.Remove does nothing
				// for an absent item, so a container not yet listed is simply added.
				_containerOrder.Remove(container);
				_containerOrder.Add(container);
			}
			if (front != null)
				front.NoLongerInFront();
			if (!container.Visible)
				container.Visible = true;
			container.BringToFront();
			container.Activate();
			container.ReactivateView();
		}

		#endregion

		#region IViewManager

		public void ActivateView(string previousView, string view, Navigator navigator)
		{
			ActivateView(previousView, view, navigator, null);
		}

		public void ActivateView(string previousView, string view, Navigator navigator, TaskArgumentsHolder args)
		{
			// Window work has to run on the InvokeControl's thread; calls from elsewhere are
			// re-sent synchronously and this call stops there.
			if (UIPManager.InvokeRequired())
			{
				UIPManager.InvokeControl.Invoke(new ActivateViewHandler(ActivateView),
					new object[] { previousView, view, navigator, args });
				return;
			}

			// The container is found by the task id of the navigator's current state; the first
			// activation for a task creates it.
			Guid taskId = navigator.CurrentState.TaskId;
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[taskId];
			if (container == null)
			{
				container = CreateKioskFormContainer(GetGraphViewSettings(), navigator);
				_activeKioskFormContainers[taskId] = container;
				// A container closed directly still gets forgotten through Container_Closed.
				container.Closed += new EventHandler(Container_Closed);
				// The first container made becomes the control that cross-thread calls are
				// marshalled through.
				if (UIPManager.InvokeControl == null)
					UIPManager.InvokeControl = container;
				// The front is captured before the add, so the old front is told it lost the front
				// and the new container becomes the last.
				KioskFormContainer front = FrontmostContainer;
				lock (_containerOrder)
				{
					_containerOrder.Add(container);
				}
				if (front != null)
					front.NoLongerInFront();
			}

			// A view is created once per container and reused afterwards, so args reach only the
			// call that creates it.
			if (!container.GetCurrentViews().Contains(view))
				container.AddNewView(CreateView(container, view, navigator, args));
			container.Activate(view);
		}

		public void StoreProperty(Guid taskId, string name, object value)
		{
			// Each task's table is made on its first store; storing a name again overwrites it.
			Hashtable properties = (Hashtable)_properties[taskId];
			if (properties == null)
			{
				properties = new Hashtable();
				_properties[taskId] = properties;
			}
			properties[name] = value;
		}

		public bool IsRequestCurrentView(IView view, string stateViewName)
		{
			return view != null && view.ViewName == stateViewName;
		}

		public string GetViewNameForCurrentRequest(IView currentView)
		{
			return currentView == null ? null : currentView.ViewName;
		}

		public Guid[] GetCurrentTasks()
		{
			// A snapshot in Hashtable order, not in front order.
			Guid[] tasks = new Guid[_activeKioskFormContainers.Count];
			_activeKioskFormContainers.Keys.CopyTo(tasks, 0);
			return tasks;
		}

		public int GetActiveViewCount()
		{
			// Sums the views of all this manager's containers.
			int count = 0;
			foreach (KioskFormContainer container in _activeKioskFormContainers.Values)
				count += container.Count;
			return count;
		}

		/// <summary>Ends the task: its container closes and calls UIPManager.OnCompletion.</summary>
		public void EndTask(Guid taskId, TaskEndOptions eo)
		{
			// An unknown task id is ignored; the options are set before EndTask so the container's
			// ending sees them.
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[taskId];
			if (container == null)
				return;
			container.TaskOptions = eo;
			container.EndTask();
		}

		public void SetContainerVisible(Guid taskId, bool visible)
		{
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[taskId];
			if (container != null)
				container.Visible = visible;
		}

		#endregion

		#region IViewManager2

		public void RemoveView(string viewName, Navigator navigator)
		{
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[navigator.CurrentState.TaskId];
			if (container != null)
				container.RemoveView(viewName);
		}

		#endregion

		/// <summary>Has the containers set up their navigation panel etc. for their active views.</summary>
		public void ConfigureContainerGuiElements()
		{
			foreach (KioskFormContainer container in _activeKioskFormContainers.Values)
				container.ConfigureContainerGuiElements();
		}

		/// <summary>True when view is the active view of the task's container.</summary>
		public bool ViewIsCurrentView(Guid taskId, IView view)
		{
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[taskId];
			return container != null && container.GetActiveView() == view;
		}

		/// <summary>Forgets the container of a task that ends (UIPManager.OnCompletion, or the container closes).</summary>
		private void TaskEnded(Guid taskId)
		{
			// Both TaskCompleted and Closed can reach this for one task; the second call finds no
			// container and returns.
			KioskFormContainer container = (KioskFormContainer)_activeKioskFormContainers[taskId];
			if (container == null)
				return;
			_activeKioskFormContainers.Remove(taskId);
			_properties.Remove(taskId);
			// Taken before the removal, which changes FrontmostContainer.
			bool wasFront = FrontmostContainer == container;
			lock (_containerOrder)
			{
				_containerOrder.Remove(container);
			}
			KioskFormContainer front = FrontmostContainer;
			// Only when the ended container was in front does the new last one get shown and its
			// view reactivated.
			if (wasFront && front != null)
			{
				if (!front.Visible)
					front.Visible = true;
				front.BringToFront();
				front.ReactivateView();
			}
		}

		private void Container_Closed(object sender, EventArgs e)
		{
			KioskFormContainer container = (KioskFormContainer)sender;
			// Loops over a copy, because TaskEnded removes entries from the table.
			foreach (DictionaryEntry entry in new Hashtable(_activeKioskFormContainers))
			{
				if (entry.Value == container)
					TaskEnded((Guid)entry.Key);
			}
		}

		/// <summary>The settings of the views the graph's nodes name.</summary>
		private ViewSettings[] GetGraphViewSettings()
		{
			ArrayList settings = new ArrayList();
			// Nodes whose view has no settings are skipped.
			foreach (NodeSettings node in _nodes)
			{
				ViewSettings viewSettings = UIPConfiguration.Config.GetViewSettings(node.View);
				if (viewSettings != null)
					settings.Add(viewSettings);
			}
			return (ViewSettings[])settings.ToArray(typeof(ViewSettings));
		}

		/// <summary>
		/// Creates a view from its configuration: its controller (with the
		/// navigator; a controller that is an IObjectTypeSettingsSelector picks
		/// the controller to use), then the view (with its ViewSettings when it
		/// has such a constructor), then calls its Initialize.
		/// </summary>
		private IView CreateView(KioskFormContainer container, string viewName, Navigator navigator, TaskArgumentsHolder args)
		{
			// The container's own settings win over the global configuration; finding neither
			// throws.
			ViewSettings settings = (ViewSettings)container.GetCurrentSettings()[viewName];
			if (settings == null)
				settings = UIPConfiguration.Config.GetViewSettings(viewName);
			if (settings == null)
				throw new UIPException("UIP configuration: no view \"" + viewName + "\".");

			// The controller comes first so that the context can carry it.
			ControllerBase controller = CreateController(settings, navigator);
			ViewContext context = new ViewContext(settings.Name, navigator.CurrentState.TaskId, navigator, controller);

			Type type = GenericFactory.GetType(settings.Type);
			object view;
			// The view's constructor can find its context through Pending; finally clears it even
			// when construction throws.
			ViewContext.Pending = context;
			try
			{
				// A constructor taking ViewSettings is preferred, otherwise the parameterless one.
				if (type.GetConstructor(new Type[] { typeof(ViewSettings) }) != null)
					view = Activator.CreateInstance(type, new object[] { settings });
				else
					view = Activator.CreateInstance(type);
			}
			catch (TargetInvocationException e)
			{
				throw new UIPException("Cannot create view \"" + viewName + "\" (" + type.FullName + "): " + e.InnerException.Message, e.InnerException);
			}
			finally
			{
				ViewContext.Pending = null;
			}

			IView iview = view as IView;
			if (iview == null)
				throw new UIPException("View \"" + viewName + "\" (" + type.FullName + ") is not an IView.");
			if (view is WindowsFormView)
				((WindowsFormView)view).SetContext(context);
			else if (view is WindowsFormControlView)
				((WindowsFormControlView)view).SetContext(context);
			// Initialize comes last, with the args given to ActivateView (null from the
			// three-argument overload).
			iview.Initialize(args, settings);
			return iview;
		}

		private static ControllerBase CreateController(ViewSettings settings, Navigator navigator)
		{
			// A view naming no controller gets a null controller.
			if (settings.Controller == null || settings.Controller.Length == 0)
				return null;
			ObjectTypeSettings controllerSettings = UIPConfiguration.Config.GetNamedControllerSettings(settings.Controller);
			if (controllerSettings == null)
				throw new UIPException("UIP configuration: controller \"" + settings.Controller + "\" of view \"" + settings.Name + "\" is not among the object types.");
			object controller = GenericFactory.Create(controllerSettings, new object[] { navigator });
			// The created controller may choose another type for this view; a null choice keeps
			// the first.
			IObjectTypeSettingsSelector selector = controller as IObjectTypeSettingsSelector;
			if (selector != null)
			{
				ObjectTypeSettings selected = selector.SelectObjectTypeSettings(settings.Name, navigator);
				if (selected != null)
					controller = GenericFactory.Create(selected, new object[] { navigator });
			}
			// A type that is not a ControllerBase gives null.
			return controller as ControllerBase;
		}
	}
}
