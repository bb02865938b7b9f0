/*
 * Named checkpoints can be created, deleted, listed and restored; create and restore report
 * success as a bool.
 */
namespace Velneto.PM.Common.Session
{
    public interface ICheckpointSupport
    {
        bool CreateCheckpoint(string checkpointName);
        void DeleteCheckpoint(string checkpointName);
        string[] EnumerateCheckpoints();
        bool RestoreFromCheckpoint(string checkpointName);
    }
}
