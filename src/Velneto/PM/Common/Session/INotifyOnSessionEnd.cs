/*
 * Callbacks for a session that is either cancelled or completed.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;

    public interface INotifyOnSessionEnd
    {
        void SessionCancelled();
        void SessionCompleted();
    }
}
