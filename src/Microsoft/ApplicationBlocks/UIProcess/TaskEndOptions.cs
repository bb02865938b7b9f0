using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// How a task ended. The option is a name ("EndTask", "EndTimeout", ...);
	/// two options are equal when their names are. Each static option returns
	/// a new object, so that a caller may set NavigationGraphName or EndData
	/// on it without changing the others'.
	/// </summary>
	[Serializable]
	public class TaskEndOptions
	{
		private string _endOption;
		private string _navigationGraphName;
		private object _endData;

		public TaskEndOptions(string endOption)
		{
			_endOption = endOption;
		}

		public static TaskEndOptions EndTask { get { return new TaskEndOptions("EndTask"); } }
		public static TaskEndOptions EndSideTask { get { return new TaskEndOptions("EndSideTask"); } }
		public static TaskEndOptions EndTimeout { get { return new TaskEndOptions("EndTimeout"); } }
		public static TaskEndOptions EndKeepData { get { return new TaskEndOptions("EndKeepData"); } }
		public static TaskEndOptions EndApplication { get { return new TaskEndOptions("EndApplication"); } }
		public static TaskEndOptions EndStartOver { get { return new TaskEndOptions("EndStartOver"); } }
		public static TaskEndOptions EndPrevious { get { return new TaskEndOptions("EndPrevious"); } }
		public static TaskEndOptions EndError { get { return new TaskEndOptions("EndError"); } }
		public static TaskEndOptions EndProductEditTask { get { return new TaskEndOptions("EndProductEditTask"); } }

		/// <summary>Name of the option, e.g. "EndTask".</summary>
		public string EndOption
		{
			get { return _endOption; }
		}

		/// <summary>Name of the navigation graph of the task that ended.</summary>
		public string NavigationGraphName
		{
			get { return _navigationGraphName; }
			set { _navigationGraphName = value; }
		}

		/// <summary>Data handed on by the ending task (e.g. the app to launch).</summary>
		public object EndData
		{
			get { return _endData; }
			set { _endData = value; }
		}

		public override bool Equals(object obj)
		{
			TaskEndOptions other = obj as TaskEndOptions;
			return other != null && string.Equals(_endOption, other._endOption);
		}

		public override int GetHashCode()
		{
			return _endOption == null ? 0 : _endOption.GetHashCode();
		}

		public static bool operator ==(TaskEndOptions a, TaskEndOptions b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;
			return a.Equals(b);
		}

		public static bool operator !=(TaskEndOptions a, TaskEndOptions b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return _endOption;
		}
	}
}
