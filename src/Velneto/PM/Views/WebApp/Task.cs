using System;

namespace Velneto.PM.Views.WebApp
{
    public class Task : ITask
    {
        #region Event Args

        /// <summary>
        /// Update the UI thread with status updates from our task thread.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            /// <summary>
            /// Constructs this ProgressBarEventArgs object for a progress bar. 
            /// </summary>
            /// <param name="value">Progress bar value.</param>
            /// <param name="maxValue">Progress bar max value.</param>
            public ProgressEventArgs(int value, int maxValue)
            {
                Value = value;
                MaxValue = maxValue;
                ProgressState = string.Empty;
            }
            /// <summary>
            /// Constructs this ProgressBarEventArgs object for text status updates. 
            /// </summary>
            public ProgressEventArgs(string progressState)
            {
                Value = -1;
                MaxValue = -1;
                ProgressState = progressState;
            }

            /// <summary>
            /// Progress bar value. -1 indicates a text status update.
            /// </summary>
            public int Value { get; set; }

            /// <summary>
            /// Progress bar max value. 
            /// </summary>
            public int MaxValue { get; set; }

            /// <summary>
            /// Text status update for the custom UI.
            /// </summary>
            public string ProgressState { get; set; }
        }

        /// <summary>
        /// Notify the UI that the task complete event has been invoked.
        /// </summary>
        public class TaskEndEventArgs : EventArgs
        {
            public TaskEndEventArgs(bool success, object error)
            {
                Success = success;
                Error = error;
            }

            /// <summary>
            /// The task result. 
            /// </summary>
            public bool Success { get; set; }

            /// <summary>
            /// Any error for the task.
            /// </summary>
            public object Error { get; set; }
        }
        #endregion

        /// <summary>
        /// A delegate definition for the task to execute.
        /// </summary>
        /// <param name="task">A reference to this taks object.</param>
        /// <param name="state">custom state for this task.</param>
        /// <returns>True if SUCCESS.</returns>
        public delegate bool TaskHandler(ITask task, object state);

        private TaskHandler _taskHandler;

        #region Public members
        /// <summary>
        /// Constructs a default task object.
        /// </summary>
        public Task()
        {
        }
        /// <summary>
        /// Constructs a custom task object.
        /// </summary>
        /// <param name="handler">the value for TaskHandler</param>
        /// <param name="taskState">the value for TaskState</param>
        public Task(TaskHandler handler, object taskState)
        {
            _taskHandler = handler;
            TaskState = taskState;
        }

        /// <summary>
        /// Event for Task started.
        /// </summary>
        public event EventHandler TaskStarted;

        /// <summary>
        /// Event for Task progress (e.g. progress bar).
        /// </summary>
        public event EventHandler<ProgressEventArgs> TaskProgress;

        /// <summary>
        /// Event for Task ended.
        /// </summary>
        public event EventHandler<TaskEndEventArgs> TaskEnded;

        private void RaiseTaskStarted()
        {
            if (TaskStarted == null)
                return;

            EventArgs TaskStartedEventArgs = new EventArgs();
            foreach (EventHandler ev in TaskStarted.GetInvocationList())
            {
                try
                {
                    ev(this, TaskStartedEventArgs);
                }
                catch
                {
                    //catch errors in the target.
                }
            }
        }

        private void RaiseTaskEnded(bool success, object error)
        {
            if (TaskEnded == null)
                return;

            foreach (EventHandler<TaskEndEventArgs> ev in TaskEnded.GetInvocationList())
            {
                TaskEndEventArgs taskEndEventArgs = new TaskEndEventArgs(success, error);
                try
                {
                    ev(this, taskEndEventArgs);
                }
                catch
                {
                    //catch errors in the target.
                }
            }
        }

        public object TaskState { get; private set; }


        /// <summary>
        /// Sets the task handler and state for this task.
        /// </summary>
        /// <param name="handler">Task handler to execute.</param>
        /// <param name="taskState">any custom task state.</param>
        public void SetTaskHandler(TaskHandler handler, object taskState)
        {
            _taskHandler = handler;
            TaskState = taskState;
        }

        /// <summary>
        /// This method should run in the task thread.
        /// TaskHandler is executed.
        /// </summary>
        public virtual void DoTask()
        {
            RaiseTaskStarted();

            bool result = false;
            object error = null;

            try
            {
                result = _taskHandler(this, TaskState);
                if (!result)
                    error = result;
            }
            catch (Exception ex)
            {
                error = ex;
            }

            RaiseTaskEnded(result, error);
        }
        #endregion

        /// <summary>
        /// Task progress.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        public void SendProgressEvent(int value, int maxValue)
        {
            if (TaskProgress == null)
                return;

            ProgressEventArgs progressEventArgs = new ProgressEventArgs(value, maxValue);
            foreach (EventHandler<ProgressEventArgs> ev in TaskProgress.GetInvocationList())
            {
                try
                {
                    ev(this, progressEventArgs);
                }
                catch
                {
                    //catch errors in the target.
                }
            }
        }

        /// <summary>
        /// Task progress.
        /// </summary>
        /// <param name="progressState"></param>
        public void SendProgressEvent(string progressState)
        {
            if (TaskProgress == null)
                return;

            ProgressEventArgs progressEventArgs = new ProgressEventArgs(progressState);
            foreach (EventHandler<ProgressEventArgs> ev in TaskProgress.GetInvocationList())
            {
                try
                {
                    ev(this, progressEventArgs);
                }
                catch
                {
                    //catch errors in the target.
                }
            }
        }
    }
}
