/*
 * Wraps a Session as a UIProcess task. The constructor gets a new session from SessionManager, and
 * Create later binds the task id to that session and then runs the optional initializer.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;

    public class SessionTask : ITask
    {
        private Session _session;
        private Guid _taskId;
        private ITaskInitializer _taskInitializer;

        public SessionTask(ITaskInitializer taskInitializer)
        {
            string sessionType = null;
            if (taskInitializer is ISessionSettings)
            {
                sessionType = ((ISessionSettings)taskInitializer).SessionType;
            }
            // A type from ISessionSettings is used only when it is non-empty; null or "" falls
            // back to the overload that takes no type.
            if ((sessionType == null) || (sessionType.Length == 0))
            {
                this._session = (Session)SessionManager.Instance.GetNewTaskSession();
            }
            else
            {
                this._session = (Session)SessionManager.Instance.GetNewTaskSession(sessionType);
            }
            // Get returns Guid.Empty until Create runs.
            this._taskId = Guid.Empty;
            this._taskInitializer = taskInitializer;
        }

        public void Create(Guid taskId)
        {
            this._taskId = taskId;
            // The session is bound to the id before TaskInitialize runs, so the initializer sees a
            // session that is already associated.
            this._session.AssociateTaskID(taskId);
            if (this._taskInitializer != null)
            {
                this._taskInitializer.TaskInitialize(taskId);
            }
        }

        public Guid Get()
        {
            return this._taskId;
        }

        public Session Session
        {
            get
            {
                return this._session;
            }
        }
    }
}
