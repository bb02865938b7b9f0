namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	/// <summary>
	/// BaseUserEditHelper supports the creation of temporary checkpoints that
	/// the caller can use to save and restore the state of the edit.
	/// </summary>
	public interface ICheckpointDuringEditing
	{
		#region Menu-driven editing (ex: Red-eye removal or Edit Rotation)

		/// <summary>
		/// The number of checkpoints that we are currently holding on to
		/// </summary>
		int NumberOfCheckpoints
		{
			get;
		}

		/// <summary>
		/// Create a new checkpoint by caching the current state of the edit
		/// </summary>
		void CreateCheckpoint();

		/// <summary>
		/// Delete the checkpoint corresponding to the specified index
		/// </summary>
		/// <param name="index">Index on the stack of checkpoints</param>
		void DeleteCheckpoint(int index);

		/// <summary>
		/// Delete all of the checkpoints
		/// </summary>
		void DeleteAllCheckpoints();

		/// <summary>
		/// Revert the current state of the edit to that recorded by the last
		/// checkpoint
		/// </summary>
		void RollbackToLastCheckpoint();
		
		/// <summary>
		/// Revert the current state of the edit to that of the checkpoint
		/// corresponding to the specified index
		/// </summary>
		/// <param name="index">The index of the checkpoint</param>
		void RollbackToCheckpoint(int index);
		#endregion
		
	}
}
