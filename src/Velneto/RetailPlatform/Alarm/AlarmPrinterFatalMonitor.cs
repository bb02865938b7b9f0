using System;
using System.Collections.Generic;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Alarm
{
	/// <summary>
	/// Watches the alarms for the printer alarms that are fatal (their numbers, wildcards allowed, in the setting
	/// AlarmPrinterFatalValues "fatal-alarm-list", comma separated): the printer (the alarm's source) of a raised fatal alarm
	/// joins the bad-destination list (AlarmPrinterFatalHelper), which the product catalog filters out; it leaves the list
	/// when its alarm clears.
	/// </summary>
	public class AlarmPrinterFatalMonitor
	{
		private static readonly AlarmPrinterFatalMonitor _instance = new AlarmPrinterFatalMonitor();
		private readonly LoggingHelper _log = new LoggingHelper("AlarmPrinterFatalMonitor");
		private readonly AlarmPrinterFatalHelper _helper = new AlarmPrinterFatalHelper();
		private readonly List<string> _fatalAlarmNumbers = new List<string>();

		public static AlarmPrinterFatalMonitor Instance
		{
			get { return _instance; }
		}

		public void Init()
		{
			_fatalAlarmNumbers.Clear();
			foreach (string number in Cfg.GetString("AlarmPrinterFatalValues", "fatal-alarm-list", string.Empty).Split(','))
			{
				if (number.Trim().Length > 0)
					_fatalAlarmNumbers.Add(number.Trim());
			}

			_log.LogDebug("Init - {0} fatal printer alarm numbers; bad destinations: {1}.", _fatalAlarmNumbers.Count, string.Join(",", _helper.Load()));
		}

		public void CheckAlarmRaised(IEpxAlarm alarm, IEpxSystemAlarmCollection sysAlarms)
		{
			string printer = FatalAlarmPrinter(alarm);
			if (null != printer)
			{
				_log.LogInfo("CheckAlarmRaised - fatal alarm on printer '{0}': it is a bad destination now.", printer);
				_helper.Update(printer, false);
			}
		}

		public void CheckAlarmCleared(IEpxAlarm alarm, IEpxSystemAlarmCollection sysAlarms)
		{
			string printer = FatalAlarmPrinter(alarm);
			if (null != printer)
			{
				_log.LogInfo("CheckAlarmCleared - fatal alarm on printer '{0}' cleared.", printer);
				_helper.Update(printer, true);
			}
		}

		// the printer of a fatal alarm, or null
		private string FatalAlarmPrinter(IEpxAlarm alarm)
		{
			try
			{
				string number = Convert.ToString(alarm.get_value(AlarmDefinitions.alarmNumberName));
				foreach (string fatal in _fatalAlarmNumbers)
				{
					if (Velneto.RetailPlatform.RpCommonCode.WildcardHelper.CheckWildcardValueMatch(number, fatal))
						return Convert.ToString(alarm.get_value("sourcename"));
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("FatalAlarmPrinter - failed to read the alarm: {0}", ex.ToString());
			}

			return null;
		}
	}
}
