namespace Velneto.PM.Common.Session
{
	/// <summary>
	/// The names under which a task's session keeps its business objects (sets/Session.xml), and the session-state
	/// entries the screens share.
	/// </summary>
	public static class ApplicationState
	{
		/// <summary>The session's MIKE.</summary>
		public const string MIKE = "mike";

		/// <summary>The session's state table (a Hashtable).</summary>
		public const string APP_STATE = "session-state";

		/// <summary>The session-state entry naming the input source collection the customer's pictures are in.</summary>
		public const string INPUT_SOURCE_COLLECTION_NAME = "current-input-source-collection";
	}
}
