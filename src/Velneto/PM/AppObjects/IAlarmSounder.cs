/*
 * Contract for sounding alarms by string ID: start or stop one alarm, silence all, and list known
 * IDs.
 */
using System.Collections.Generic;

namespace Velneto.PM.AppObjects
{
    public interface IAlarmSounder
    {
        bool IsEnabled { get; set; }
        int PlayDuration { get; set; }

        bool IsSoundActive { get;  }
        void StartSound(string alarmId);
        void StopSound(string alarmId);

        void Quiet();

        List<string> AlarmIDs { get; }
    }
}
