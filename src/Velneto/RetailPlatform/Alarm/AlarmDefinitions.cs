namespace Velneto.RetailPlatform.Alarm
{
	/// <summary>
	/// The names the alarm monitor reads: the value bags of an alarm and its settings (AlarmSettings, its Alarms sub keys by
	/// alarm number or "number-*", each with the handler's name and whether the alarm blocks).
	/// </summary>
	public static class AlarmDefinitions
	{
		public const string alarmIdName = "alarmid";
		public const string alarmNumberName = "number";

		public const string AlarmSettingsPath = "AlarmSettings";
		public const string AlarmSettingsDefaultName = "DefaultAlarmHandlerName";
		public const string AlarmSettingsDefaultNonBlockingName = "DefaultNonBlocking";
		public const string AlarmSettingsNameValueName = "AlarmHandlerName";
		public const string AlarmSettingsNonBlockingValueName = "NonBlockingAlarm";
		public const string DefaultLocalAlarmHandlerName = "AlarmHandler";
	}
}
