using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Interface ICheckpointObjectSupport is implemented by classes that support being saved
	/// in MIKE Navigation Engine state checkpoints. Implementation of this interface
	/// provides an opportunity for objects to prepare for being serialized in checkpoints and
	/// then providing some post processing that may be required when restoring the objects from
	/// the file serialized checkpoint file.
	/// </summary>
	public interface ICheckpointObjectSupport
    {
        void PrepareForCheckpoint();
        void CheckpointRestoreSanityCheck(ISession session);
    }
}
