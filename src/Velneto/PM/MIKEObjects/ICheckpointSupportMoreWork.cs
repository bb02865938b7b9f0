/*
 * Lets a checkpointed object take a further FinishRestore step.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface ICheckpointSupportMoreWork
    {
        void FinishRestore();
    }
}
