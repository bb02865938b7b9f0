using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Moves one task through its navigation graph: Navigate(value) goes from
	/// the current view to the view that the current node maps the value to,
	/// and shows it through the graph's view manager.
	/// </summary>
	public class Navigator
	{
		/// <summary>The view manager of a graph that names none.</summary>
		public const string DefaultViewManagerType = "Microsoft.ApplicationBlocks.UIProcess.KioskFormViewManager";

		private static Hashtable _viewManagers = new Hashtable();	// graph name -> IViewManager

		private NavigationGraphSettings _graph;
		private State _currentState;
		private bool _activating;
		private string _pendingNavigateValue;

		public Navigator(string navigationGraphName)
		{
			_graph = UIPConfiguration.Config.GetNavigationGraphSettings(navigationGraphName);
			if (_graph == null)
				throw new UIPException("UIP configuration: no navigation graph \"" + navigationGraphName + "\".");
		}

		/// <summary>Name of the navigation graph.</summary>
		public string Name
		{
			get { return _graph.Name; }
		}

		/// <summary>The state of the task this navigator runs.</summary>
		public State CurrentState
		{
			get { return _currentState; }
			set { _currentState = value; }
		}

		/// <summary>The graph's view manager (one per graph, made on first use).</summary>
		public IViewManager ViewManager
		{
			get
			{
				lock (_viewManagers)
				{
					IViewManager viewManager = (IViewManager)_viewManagers[_graph.Name];
					if (viewManager == null)
					{
						Type type;
						if (_graph.ViewManager.Length == 0)
						{
							type = GenericFactory.GetType(DefaultViewManagerType);
						}
						else
						{
							ObjectTypeSettings settings = UIPConfiguration.Config.GetObjectTypeSettings("iViewManager", _graph.ViewManager);
							if (settings == null)
								throw new UIPException("UIP configuration: view manager \"" + _graph.ViewManager + "\" of graph \"" + _graph.Name + "\" is not among the object types.");
							type = GenericFactory.GetType(settings.Type);
						}
						viewManager = (IViewManager)Activator.CreateInstance(type, new object[] { _graph.Nodes });
						_viewManagers[_graph.Name] = viewManager;
					}
					return viewManager;
				}
			}
		}

		/// <summary>Shows the graph's start view (called when the task starts).</summary>
		public virtual void StartTask(TaskArgumentsHolder args)
		{
			_currentState.CurrentView = _graph.StartView;
			ActivateView(null, _graph.StartView, args);
		}

		/// <summary>
		/// Shows a view through the view manager. A navigation asked for while
		/// the view is being shown (e.g. from its InitializeKioskFormView) runs
		/// once the view manager is done with that view.
		/// </summary>
		private void ActivateView(string previousView, string view, TaskArgumentsHolder args)
		{
			_activating = true;
			try
			{
				ViewManager.ActivateView(previousView, view, this, args);
			}
			finally
			{
				_activating = false;
			}
			string pending = _pendingNavigateValue;
			if (pending != null)
			{
				_pendingNavigateValue = null;
				Navigate(pending);
			}
		}

		/// <summary>Goes to the view that the current view's node maps navigateValue to.</summary>
		public virtual void Navigate(string navigateValue)
		{
			if (_activating)
			{
				_pendingNavigateValue = navigateValue;
				return;
			}
			string previousView = _currentState.CurrentView;
			NodeSettings node = _graph.GetNode(previousView);
			string nextView = node == null ? null : node.GetNavigateToView(navigateValue);
			if (nextView == null || nextView.Length == 0)
				throw new UIPException("Navigation graph \"" + _graph.Name + "\": view \"" + previousView + "\" has no navigate value \"" + navigateValue + "\".");

			// the views navigated from, which "previous" goes back through (State["history"], read by the screens'
			// Previous buttons)
			System.Collections.Stack history = _currentState["history"] as System.Collections.Stack;
			if (history == null)
				_currentState["history"] = history = new System.Collections.Stack();
			if (navigateValue == "previous")
			{
				if (history.Count > 0)
					history.Pop();
			}
			else
				history.Push(previousView);

			_currentState.NavigateValue = navigateValue;
			VelnetoPMState pmState = _currentState as VelnetoPMState;
			if (pmState != null)
				pmState.SourceNavigateValue = navigateValue;
			_currentState.CurrentView = nextView;
			ActivateView(previousView, nextView, null);
		}

		/// <summary>
		/// Navigates on from a view that is being shown, e.g. from its
		/// InitializeKioskFormView, which then declines to be shown; the
		/// navigation runs when the view manager is done with that view.
		/// </summary>
		public virtual void Redirect(string navigateValue)
		{
			Navigate(navigateValue);
		}

		/// <summary>True while a navigation asked for during the showing of a view waits (see Redirect).</summary>
		public bool Redirecting
		{
			get { return _pendingNavigateValue != null; }
		}
	}
}
