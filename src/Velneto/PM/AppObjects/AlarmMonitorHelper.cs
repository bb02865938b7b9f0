/*
 * Holds one process-wide alarm monitor through a lazily built singleton; the first read, if
 * nothing was assigned before, adopts the platform monitor, shows it and starts its alarm handler.
 */
using Velneto.RetailPlatform.Alarm;
using System;
using System.Windows.Forms;

namespace Velneto.PM.AppObjects
{
    public class AlarmMonitorHelper
    {
        public static AlarmMonitorHelper Instance
        {
            get
            {
                return _lazy.Value;
            }
        }

        private static readonly Lazy<AlarmMonitorHelper> _lazy = new Lazy<AlarmMonitorHelper>(() =>
            new AlarmMonitorHelper());

        private IAlarmMonitor _alarmMonitor;

        public IAlarmMonitor AlarmMonitor
        {
            get
            {
                if (null == _alarmMonitor)
                {
                    _alarmMonitor = Velneto.RetailPlatform.Alarm.AlarmMonitor.Instance;
                    Velneto.RetailPlatform.Alarm.AlarmMonitor alarmMonitor = Velneto.RetailPlatform.Alarm.AlarmMonitor.Instance;
                    alarmMonitor.Show();
                    alarmMonitor.LaunchAlarmHandler();
                }

                return _alarmMonitor;
            }

            // Assignment takes effect only while no monitor is held, so setting one before the
            // first read keeps the platform monitor from being shown or started here, and later
            // assignments are ignored.
            set
            {
                if (null == _alarmMonitor)
                {
                    _alarmMonitor = value;
                }
            }
        }
    }
}
