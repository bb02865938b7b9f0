/*
 * Defines the raised and cleared alarm states and a handler contract that receives an alarm object
 * with its state.
 */
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
    public enum GenericMultiAlarmType
    {
        AlarmCleared = 0,
        AlarmRaised = 1,
        Cleared = AlarmCleared,
        Raised = AlarmRaised
    }

    public interface IGenericMultiAlarmHandler
    {
        void HandleAlarm(IEpxAlarm alarmObj, GenericMultiAlarmType alarmType);
    }
}
