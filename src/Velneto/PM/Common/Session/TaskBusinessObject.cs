/*
 * An ITask whose Create passes the new id, the earlier task id and the end option to
 * SomeObjectBusinessTask. That class then drops or carries over the earlier task's data.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;

    public class TaskBusinessObject : ITask
    {
        private Guid _taskId = Guid.Empty;
        private Guid _taskIdOld = Guid.Empty;
        private TaskEndOptions _taskOptions = TaskEndOptions.EndTask;

        public TaskBusinessObject(Guid oldTaskId, TaskEndOptions taskEndOptions)
        {
            this._taskIdOld = oldTaskId;
            this._taskOptions = taskEndOptions;
        }

        public void Create(Guid taskId)
        {
            this._taskId = taskId;
            SomeObjectBusinessTask task = new SomeObjectBusinessTask();
            task.CreateTask(taskId, this._taskIdOld, this._taskOptions);
        }

        public Guid Get()
        {
            // Returns Guid.Empty until Create has run.
            return this._taskId;
        }
    }
}
