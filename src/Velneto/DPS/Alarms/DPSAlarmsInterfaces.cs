/*
 * Declares an alarm event contract: one event passes a UI process State, and three pass the alarm
 * object itself to subscribers.
 */
using Microsoft.ApplicationBlocks.UIProcess;

using ALARMOBJECTSLib;

namespace Velneto.DPS.Alarms
{
    public delegate void AlarmHandler (State state);
    public delegate void AlarmObjectHandler(IEpxAlarm alarmObj);

    public interface IHandleAlarms
    {
        event AlarmHandler HandleAlarmReceived;
        event AlarmObjectHandler GatingAlarmReceived;
        event AlarmObjectHandler ConfirmMediaAlarmReceived;
        event AlarmObjectHandler ConfirmCubeMediaAlarmReceived;
    }
}
