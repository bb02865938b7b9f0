using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
	public partial class AlarmMonitor
	{
		/// <summary>
		/// Once: takes the system alarm collection and listens to it for alarms raised, cleared, updated and raised again.
		/// </summary>
		private void SetupForAlarms()
		{
			if (_alarmSetupDone)
				return;

			EpxSystemAlarmCollectionClass sysAlarms = new EpxSystemAlarmCollectionClass();
			sysAlarms.AlarmRaised += new AlarmEventHandler(OnAlarmRaised);
			sysAlarms.AlarmCleared += new AlarmEventHandler(OnAlarmCleared);
			sysAlarms.AlarmUpdated += new AlarmEventHandler(OnAlarmUpdated);
			sysAlarms.AlarmsReRaised += new AlarmsReRaisedEventHandler(OnAlarmReRaised);
			_sysAlarmCollection = sysAlarms;
			_alarmSetupDone = true;
		}
	}
}
