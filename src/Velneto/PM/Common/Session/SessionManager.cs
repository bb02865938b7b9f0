/*
 * Single shared entry point that finds a task's session through SessionDAL and drives its
 * lifecycle. When a session is continued, it is remembered as the carry-over session, and later
 * lookups with Guid.Empty (for example GetNewTaskSession) hand that same session to the next task.
 * Ending or cancelling removes the session from SessionDAL, clears the carry-over session and
 * forces a garbage collection. When a UIP task ends, TaskEnd uses either a built-in mapping from
 * end option to action or, if the TaskEndActions configuration key exists, the configured mapping.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using System;

    public class SessionManager : IShutdownUIPListener, ILaunchUIPListener
    {
        /// <summary>
        /// Shared by all callers; ContinueSession sets it, and EndSession and CancelSession clear
        /// it.
        /// </summary>
        private static ISession _carryOverSession = null;
        private LoggingHelper _log;
        private static SessionManager _sessionManager;

        /// <summary>
        /// Registration as a UIP shutdown and launch listener is on by default and is skipped only
        /// when the UIPListener setting is false.
        /// </summary>
        protected SessionManager()
        {
            if (Cfg.GetBool(@"Session\SessionManager", "UIPListener", true))
            {
                UIPManager.RegisterShutdownListener(this);
                UIPManager.RegisterLaunchListener(this);
            }
            this._log = new LoggingHelper("SessionManager");
        }

        public void AbandonSession(Guid taskId)
        {
            this._log.LogInfo("Abandoning session for task: " + taskId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                this.CancelSession(taskSession);
            }
        }

        /// <summary>
        /// The session first disposes its own objects, then it is dropped from SessionDAL and as
        /// carry-over. The garbage collection runs even when ssn is null.
        /// </summary>
        private void CancelSession(ISession ssn)
        {
            if (ssn != null)
            {
                ssn.CancelSession();
                SessionDAL.RemoveSession(ssn.SessionId);
                _carryOverSession = null;
            }
            this.CollectGarbage();
        }

        public void CheckpointSession(Guid taskId, string checkpointId)
        {
            this._log.LogInfo("Checkpointing session for task: " + taskId + " to id=" + checkpointId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                taskSession.CheckpointSession(checkpointId);
            }
        }

        public void CompleteSession(Guid taskId)
        {
            this._log.LogInfo("Completing session for task: " + taskId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                this.EndSession(taskSession);
            }
        }

        public void ContinueSession(Guid taskId)
        {
            this._log.LogInfo("Continuing session for task: " + taskId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                this.ContinueSession(taskSession);
            }
        }

        /// <summary>
        /// Makes this session the carry-over, so the next Guid.Empty lookup returns it instead of
        /// creating a new one.
        /// </summary>
        private void ContinueSession(ISession ssn)
        {
            if (ssn != null)
            {
                ssn.ContinueSession();
                _carryOverSession = ssn;
            }
        }

        /// <summary>
        /// EndError, EndApplication, EndStartOver, EndTimeout and EndAbandon cancel the session;
        /// EndKeepData and EndPrevious continue it; EndTask ends it. Any other option does nothing,
        /// and the session stays in SessionDAL.
        /// </summary>
        private void DoBuiltInTaskEndActions(TaskEndOptions taskEndOptions, Session ssn)
        {
            if (taskEndOptions == TaskEndOptions.EndError)
            {
                this.CancelSession(ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndApplication)
            {
                this.CancelSession(ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndKeepData)
            {
                this.ContinueSession((ISession)ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndPrevious)
            {
                this.ContinueSession((ISession)ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndStartOver)
            {
                this.CancelSession(ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndTask)
            {
                this.EndSession(ssn);
            }
            else if (taskEndOptions == TaskEndOptions.EndTimeout)
            {
                this.CancelSession(ssn);
            }
            else if (taskEndOptions == new TaskEndOptions("EndAbandon"))
            {
                this.CancelSession(ssn);
            }
        }

        /// <summary>
        /// Reads the action from a value named after the end option. For example, a value "cancel"
        /// under EndTimeout cancels the session. Only the exact lowercase strings "continue",
        /// "cancel" and "end" are recognised; a missing or unknown value continues the session and
        /// is logged.
        /// </summary>
        private void DoConfiguredTaskEndActions(TaskEndOptions taskEndOptions, ISession ssn)
        {
            string str = Cfg.GetString(@"Session\SessionManager\TaskEndActions", taskEndOptions.EndOption);
            if (str == null)
            {
                this._log.LogWarn("No task end action specified for endoption [{0}]; continuing session", new object[] { taskEndOptions.EndOption });
                this.ContinueSession(ssn);
            }
            else if (str.Equals("continue"))
            {
                this.ContinueSession(ssn);
            }
            else if (str.Equals("cancel"))
            {
                this.CancelSession(ssn);
            }
            else if (str.Equals("end"))
            {
                this.EndSession(ssn);
            }
            else
            {
                this._log.LogErr("Invalid task end action [{0}] for endoption [{1}]; continuing session", new object[] { str, taskEndOptions.EndOption });
                this.ContinueSession(ssn);
            }
        }

        private void EndSession(ISession ssn)
        {
            if (ssn != null)
            {
                ssn.EndSession();
                SessionDAL.RemoveSession(ssn.SessionId);
                _carryOverSession = null;
            }
            this.CollectGarbage();
        }

        /// <summary>
        /// Returns the carry-over session, or else whatever SessionDAL holds for Guid.Empty. A new
        /// session is created only when neither exists.
        /// </summary>
        public ISession GetNewTaskSession()
        {
            Session taskSession = (Session)this.GetTaskSession(Guid.Empty);
            if (taskSession != null)
            {
                return taskSession;
            }
            this._log.LogInfo("Creating new session for task");
            return SessionDAL.CreateSession(Guid.Empty);
        }

        public ISession GetNewTaskSession(string sessionType)
        {
            Session taskSession = (Session)this.GetTaskSession(Guid.Empty);
            if (taskSession != null)
            {
                return taskSession;
            }
            this._log.LogInfo("Creating new session for task, using sessiontType=" + sessionType);
            return SessionDAL.CreateSession(Guid.Empty, sessionType);
        }

        /// <summary>
        /// Guid.Empty returns the carry-over session when one is set. Every other ID, and
        /// Guid.Empty with no carry-over, goes to SessionDAL.
        /// </summary>
        public ISession GetTaskSession(Guid taskId)
        {
            if (taskId.Equals(Guid.Empty) && (_carryOverSession != null))
            {
                return _carryOverSession;
            }
            return SessionDAL.GetSessionByTaskId(taskId);
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static SessionManager Instance
        {
            get
            {
                if (_sessionManager == null)
                {
                    _sessionManager = new SessionManager();
                }
                return _sessionManager;
            }
        }

        public void ResetSession(Guid taskId)
        {
            this._log.LogInfo("Resetting session for task: " + taskId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                taskSession.ResetSession();
            }
        }

        public void RestoreSession(Guid taskId, string checkpointId)
        {
            this._log.LogInfo("Restoring session for task: " + taskId + " from id=" + checkpointId);
            ISession taskSession = this.GetTaskSession(taskId);
            if (taskSession != null)
            {
                taskSession.RestoreSession(checkpointId);
            }
        }

        public void Shutdown(Guid taskId, TaskEndOptions endOptions)
        {
            this.TaskEnd(taskId, endOptions);
        }

        /// <summary>
        /// The choice between built-in and configured actions depends only on whether the
        /// TaskEndActions key exists, not on whether it holds a value for this option.
        /// </summary>
        public void TaskEnd(Guid endingTaskID, TaskEndOptions taskEndOptions)
        {
            Session ssn = (Session)this.GetTaskSession(endingTaskID);
            if (!Cfg.KeyExists(@"Session\SessionManager\TaskEndActions"))
            {
                this.DoBuiltInTaskEndActions(taskEndOptions, ssn);
            }
            else
            {
                this.DoConfiguredTaskEndActions(taskEndOptions, ssn);
            }
        }

        private void CollectGarbage()
        {
            GC.Collect();
        }

        /// <summary>
        /// Launching a task needs no action from the session manager.
        /// </summary>
        public void UIPLaunched(string name, Guid taskId)
        {
        }
    }
}
