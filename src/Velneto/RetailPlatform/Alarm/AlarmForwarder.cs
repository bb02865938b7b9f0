using System;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Alarm
{
	/// <summary>
	/// Forwards the kiosk's alarms for support: each alarm raised or cleared in the system alarm collection is written to the
	/// "AlarmForwarder" log with its number, source and class.
	/// </summary>
	public class AlarmForwarder
	{
		private static readonly AlarmForwarder _instance = new AlarmForwarder();
		private readonly LoggingHelper _log = new LoggingHelper("AlarmForwarder");
		private EpxSystemAlarmCollectionClass _sysAlarms;

		public static AlarmForwarder Instance
		{
			get { return _instance; }
		}

		public void Init()
		{
			if (null != _sysAlarms)
				return;

			_sysAlarms = new EpxSystemAlarmCollectionClass();
			_sysAlarms.AlarmRaised += delegate(object alarm) { Forward("raised", alarm as IEpxAlarm); };
			_sysAlarms.AlarmCleared += delegate(object alarm) { Forward("cleared", alarm as IEpxAlarm); };
		}

		private void Forward(string what, IEpxAlarm alarm)
		{
			if (null == alarm)
				return;

			_log.LogInfo("Alarm {0} {1}: source '{2}', class {3}.", alarm.get_value(AlarmDefinitions.alarmNumberName), what,
				alarm.get_value("sourcename"), alarm.get_value("alarmclass"));
		}
	}
}
