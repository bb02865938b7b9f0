using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
    public enum GenericMultiAlarmType
    {
        AlarmCleared = 0,
        AlarmRaised = 1
    }

    public interface IGenericMultiAlarmHandler
    {
        void HandleAlarm(IEpxAlarm alarmObj, GenericMultiAlarmType alarmType);
    }
}
