/*
 * Implements ITask. Create stores the task id and puts the alarm object into the navigation
 * graph's loaded state under "AlarmObject". Get returns Guid.Empty until Create has run.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
    public class AlarmTask : ITask
    {
        private string _navGraph;
        private Guid _taskId;
        private IEpxAlarm _alarmObj;

        public AlarmTask(string navigationGraph, IEpxAlarm alarmObj)
        {
            _taskId = Guid.Empty;
            _navGraph = navigationGraph;
            _alarmObj = alarmObj;
        }

        #region ITask Members

        public void Create(Guid taskId)
        {
            _taskId = taskId;

            State myState = StateFactory.Load(_navGraph,_taskId);
            myState["AlarmObject"] = _alarmObj;
        }

        public Guid Get()
        {
            return _taskId;
        }
        #endregion
    }
}
