/*
 * Contract for a handler that is given an alarm object and exposes its number, message, choices
 * and a settable choice index.
 */
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.GenericAlarmHandler
{
    public interface IGenericAlarmHandler
    {
        void SetAlarmObject(IEpxAlarm alarmObj);
        void HandleAlarm();
        string AlarmNumber { get; }
        string AlarmMessage { get; }
        string[] AlarmChoices { get; }
        int AlarmChoiceIndex { get; set; }

    }
}
