using System.Collections;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess.Exceptions;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A navigation graph of the UIP configuration:
	/// &lt;navigationGraph name="" startView="" iViewManager="" [state=""] [navigator=""]&gt;
	/// with &lt;node&gt; children and optional &lt;sharedTransitions&gt; whose
	/// &lt;navigateTo&gt;s hold for every node that does not map the value itself.
	/// </summary>
	public class NavigationGraphSettings
	{
		private string _name;
		private string _startView;
		private string _viewManager;
		private string _state;
		private string _navigator;
		private Hashtable _nodes = new Hashtable();
		private ArrayList _nodeOrder = new ArrayList();

		public NavigationGraphSettings(XmlElement element)
		{
			_name = element.GetAttribute("name");
			_startView = element.GetAttribute("startView");
			_viewManager = element.GetAttribute("iViewManager");
			_state = element.GetAttribute("state");
			_navigator = element.GetAttribute("navigator");
			if (_startView.Length == 0)
				throw new UIPException("UIP configuration: navigation graph \"" + _name + "\" has no startView.");

			Hashtable shared = new Hashtable();
			foreach (XmlNode child in element.ChildNodes)
			{
				XmlElement e = child as XmlElement;
				if (e == null)
					continue;
				if (e.Name == "node")
				{
					NodeSettings node = new NodeSettings(e);
					_nodes[node.View] = node;
					_nodeOrder.Add(node);
				}
				else if (e.Name == "sharedTransitions")
				{
					foreach (XmlNode t in e.ChildNodes)
					{
						XmlElement to = t as XmlElement;
						if (to != null && to.Name == "navigateTo")
							shared[to.GetAttribute("navigateValue")] = to.GetAttribute("view");
					}
				}
			}

			// The start view and every view that a node leads to are nodes too.
			ArrayList targets = new ArrayList();
			targets.Add(_startView);
			foreach (NodeSettings node in _nodeOrder)
				targets.AddRange(node.NavigateTo.Values);
			targets.AddRange(shared.Values);
			foreach (string view in targets)
			{
				if (view.Length > 0 && !_nodes.ContainsKey(view))
				{
					NodeSettings node = new NodeSettings(view);
					_nodes[view] = node;
					_nodeOrder.Add(node);
				}
			}

			foreach (NodeSettings node in _nodeOrder)
			{
				foreach (DictionaryEntry entry in shared)
				{
					if (!node.NavigateTo.ContainsKey(entry.Key))
						node.NavigateTo[entry.Key] = entry.Value;
				}
			}
		}

		public string Name
		{
			get { return _name; }
		}

		public string StartView
		{
			get { return _startView; }
		}

		/// <summary>Name of the configured view manager that shows the graph's views.</summary>
		public string ViewManager
		{
			get { return _viewManager; }
		}

		/// <summary>Name of the configured state type, or "" for State.</summary>
		public string State
		{
			get { return _state; }
		}

		/// <summary>Name of the configured navigator type, or "" for Navigator.</summary>
		public string Navigator
		{
			get { return _navigator; }
		}

		public NodeSettings[] Nodes
		{
			get { return (NodeSettings[])_nodeOrder.ToArray(typeof(NodeSettings)); }
		}

		/// <summary>The node of the view, or null when the graph has none.</summary>
		public NodeSettings GetNode(string view)
		{
			return view == null ? null : (NodeSettings)_nodes[view];
		}
	}
}
