/*
 * SessionTask.Create calls this with the task id once the session is bound to it.
 */
namespace Velneto.PM.Common.Session
{
    using System;

    public interface ITaskInitializer
    {
        void TaskInitialize(Guid taskId);
    }
}
