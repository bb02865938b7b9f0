using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>A navigation of a task: its State (whose CurrentView is the view navigated from).</summary>
	public class NavigateEventArgs : EventArgs
	{
		private State _state;

		public NavigateEventArgs(State state)
		{
			_state = state;
		}

		public State State
		{
			get { return _state; }
		}
	}
}
