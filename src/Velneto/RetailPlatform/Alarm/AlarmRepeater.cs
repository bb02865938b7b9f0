using System;
using System.Threading;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Alarm
{
	/// <summary>
	/// Repeats the alarms nobody has cleared: every AlarmSettings "RepeatAlarmsSeconds" (0, the default: never) the alarms
	/// still raised are marked "alarmrepeated" and raised once more to the alarm monitors, whose handlers show them again.
	/// </summary>
	public class AlarmRepeater
	{
		private static readonly AlarmRepeater _instance = new AlarmRepeater();
		private readonly LoggingHelper _log = new LoggingHelper("AlarmRepeater");
		private Timer _timer;

		public static AlarmRepeater Instance
		{
			get { return _instance; }
		}

		public void Init()
		{
			int seconds = Cfg.GetInt(AlarmDefinitions.AlarmSettingsPath, "RepeatAlarmsSeconds", 0);
			if (seconds > 0 && null == _timer)
			{
				_timer = new Timer(delegate { Repeat(); }, null, seconds * 1000, seconds * 1000);
				_log.LogDebug("Init - alarms still raised are repeated every {0} seconds.", seconds);
			}
		}

		public void Repeat()
		{
			EpxSystemAlarmCollectionClass sysAlarms = new EpxSystemAlarmCollectionClass();
			if (0 == sysAlarms.Count)
				return;

			for (int index = 1; index <= sysAlarms.Count; ++index)
			{
				EpxAlarmClass alarm = sysAlarms.get_Alarm(index) as EpxAlarmClass;
				if (null != alarm)
					alarm.set_value("alarmrepeated", bool.TrueString);
			}

			sysAlarms.ReRaise();
		}
	}
}
