/*
 * Applies a task end option to the data that SomeObjectDAL stores per task id. It either discards
 * the old task's object or moves it to the new id.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.Common.DataAccessLayer;
    using System;

    public class SomeObjectBusinessTask
    {
        public SomeObjectBusinessTask()
        {
        }

        public void CreateTask(Guid newTask, Guid oldTask, TaskEndOptions taskOptions)
        {
            // Any option other than EndTask or EndKeepData leaves the stored data untouched.
            if (taskOptions == TaskEndOptions.EndTask)
            {
                this.RemoveOldTask(oldTask);
            }
            else if (taskOptions == TaskEndOptions.EndKeepData)
            {
                this.CreateNewTaskFromOld(newTask, oldTask);
            }
        }

        private void CreateNewTaskFromOld(Guid newTask, Guid oldTask)
        {
            SomeObjectDAL ldal = new SomeObjectDAL();
            object taskObject = ldal.GetTaskObject(oldTask);
            if (taskObject != null)
            {
                // The object is removed before it is re-added, so it ends up only under newTask;
                // when nothing is stored, nothing happens.
                ldal.RemoveTaskObject(oldTask);
                ldal.CreateTaskObject(newTask, taskObject);
            }
        }

        private void RemoveOldTask(Guid oldTask)
        {
            SomeObjectDAL ldal = new SomeObjectDAL();
            object taskObject = ldal.GetTaskObject(oldTask);
            // Removal is attempted only when an object exists for the old id.
            if (taskObject != null)
            {
                new SomeObjectDAL().RemoveTaskObject(oldTask);
            }
        }
    }
}
