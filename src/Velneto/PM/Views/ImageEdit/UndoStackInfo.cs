using System.Collections;
namespace Velneto.PM.Views.ImageEdit {
	/// <summary>
	/// Class UndoStackInfo
	/// </summary>
	public class UndoStackInfo
	{
		/// <summary>
		/// The _undo action
		/// </summary>
		public UndoAction _undoAction;
		/// <summary>
		/// The _undo information
		/// </summary>
		public ArrayList _undoInfo;
		/// <summary>
		/// Initializes a new instance of the <see cref="UndoStackInfo"/> class.
		/// </summary>
		/// <param name="undoAction">The undo action.</param>
		/// <param name="undoInfo">The undo information.</param>
		public UndoStackInfo(UndoAction undoAction, ArrayList undoInfo) {
			_undoAction = undoAction;
			_undoInfo = undoInfo;
		}

	}
}
