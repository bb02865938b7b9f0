/*
 * A single callback, NewTask, for objects told of a new task.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;

    public interface INotifyOnNewTask
    {
        void NewTask();
    }
}
