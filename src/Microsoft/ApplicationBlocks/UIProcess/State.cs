using System;
using System.Collections;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// The data of one task: a dictionary the controllers share (keyed by
	/// string), plus the task id, the navigation graph, the current view and
	/// the last navigate value.
	/// </summary>
	[Serializable]
	public class State : DictionaryBase
	{
		private Guid _taskId;
		private string _navigationGraph;
		private string _currentView;
		private string _navigateValue;

		public State()
		{
		}

		public State(Guid taskId, string navigationGraph)
		{
			_taskId = taskId;
			_navigationGraph = navigationGraph;
		}

		public Guid TaskId
		{
			get { return _taskId; }
			set { _taskId = value; }
		}

		public string NavigationGraph
		{
			get { return _navigationGraph; }
			set { _navigationGraph = value; }
		}

		/// <summary>Name of the view the task is at.</summary>
		public string CurrentView
		{
			get { return _currentView; }
			set { _currentView = value; }
		}

		/// <summary>The navigate value that led to the current view.</summary>
		public string NavigateValue
		{
			get { return _navigateValue; }
			set { _navigateValue = value; }
		}

		public object this[string key]
		{
			get { return InnerHashtable[key]; }
			set { InnerHashtable[key] = value; }
		}

		public void Add(string key, object value)
		{
			InnerHashtable.Add(key, value);
		}

		public bool Contains(string key)
		{
			return InnerHashtable.Contains(key);
		}

		public void Remove(string key)
		{
			InnerHashtable.Remove(key);
		}

		public ICollection Keys
		{
			get { return InnerHashtable.Keys; }
		}

		public ICollection Values
		{
			get { return InnerHashtable.Values; }
		}
	}
}
