/*
 * Contract for watching alarms: update and clear events, plus launching, relaunching and
 * re-raising alarm handling.
 */
using System;

namespace Velneto.RetailPlatform.Alarm
{
    public interface IAlarmMonitor
    {
        event EventHandler AlarmUpdated;
        event EventHandler AlarmCleared;
        void LaunchAlarmHandler();
        void ReLaunchAlarmHandler();
        void ReraiseAlarmsInEpxSystemAlarmCollection();
    }
}
