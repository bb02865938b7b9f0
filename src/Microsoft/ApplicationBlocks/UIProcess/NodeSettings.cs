using System.Collections;
using System.Xml;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// A node of a navigation graph: &lt;node view=""&gt; with
	/// &lt;navigateTo navigateValue="" view=""/&gt; children that map a navigate
	/// value to the next view.
	/// </summary>
	public class NodeSettings
	{
		private string _view;
		private Hashtable _navigateTo = new Hashtable();

		public NodeSettings(string view)
		{
			_view = view;
		}

		public NodeSettings(XmlElement element) : this(element.GetAttribute("view"))
		{
			foreach (XmlNode child in element.ChildNodes)
			{
				XmlElement to = child as XmlElement;
				if (to != null && to.Name == "navigateTo")
					_navigateTo[to.GetAttribute("navigateValue")] = to.GetAttribute("view");
			}
		}

		/// <summary>Name of the node's view.</summary>
		public string View
		{
			get { return _view; }
		}

		/// <summary>The names of the views this node leads to, keyed by navigate value.</summary>
		public Hashtable NavigateTo
		{
			get { return _navigateTo; }
		}

		/// <summary>The view that navigateValue leads to from this node, or null.</summary>
		public string GetNavigateToView(string navigateValue)
		{
			return navigateValue == null ? null : (string)_navigateTo[navigateValue];
		}
	}
}
