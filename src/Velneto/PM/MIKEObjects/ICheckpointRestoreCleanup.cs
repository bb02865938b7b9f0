/*
 * ProductInstanceCollection calls CleanupUnusedItems before the sanity check, then removes and
 * disposes instances left with no items.
 */
using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects
{
    public interface ICheckpointRestoreCleanup
    {
        void CleanupUnusedItems(ISession session);
    }
}
