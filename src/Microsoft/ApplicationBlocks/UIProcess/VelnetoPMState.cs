using System;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// The kiosk's task state: State plus the crash recovery data, the
	/// skip-to-thumbnails data and the navigate value that led to the current
	/// view (set by the Navigator). A graph uses it with state="..." naming a
	/// &lt;state&gt; object type of this type.
	/// </summary>
	[Serializable]
	public class VelnetoPMState : State
	{
		private object _crashRecoveryState;
		private object _skipToThumbsState;
		private string _sourceNavigateValue;

		public VelnetoPMState()
		{
		}

		public VelnetoPMState(Guid taskId, string navigationGraph) : base(taskId, navigationGraph)
		{
		}

		public object CrashRecoveryState
		{
			get { return _crashRecoveryState; }
			set { _crashRecoveryState = value; }
		}

		public object SkipToThumbsState
		{
			get { return _skipToThumbsState; }
			set { _skipToThumbsState = value; }
		}

		/// <summary>The navigate value ("continue", "previous", ...) that led to the current view.</summary>
		public string SourceNavigateValue
		{
			get { return _sourceNavigateValue; }
			set { _sourceNavigateValue = value; }
		}
	}
}
