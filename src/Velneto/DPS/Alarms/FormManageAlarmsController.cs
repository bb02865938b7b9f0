using System;
using System.Collections.Generic;
using ALARMOBJECTSLib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Alarms
{
	/// <summary>
	/// Controller of the alarms screen (task DPSManageAlarms): tells the screen of each alarm raised in or cleared from
	/// the system alarm collection while it shows, sounds the audible ones (AlarmSound\Settings), and makes the long
	/// texts of alarms whose text takes values of the alarm's bags (OmAlarmMap\AlarmBagSubst: NUMBER = bag names).
	/// </summary>
	public class FormManageAlarmsController : FormDPSBaseController, FormManageAlarms.IController
	{
		private const string cPathBagSubst = @"OmAlarmMap\AlarmBagSubst";
		private const string cPathAdvancedFormat = @"OmAlarmMap\AdvancedFormat";

		private EpxSystemAlarmCollectionClass _systemAlarms = new EpxSystemAlarmCollectionClass();
		private static AlarmSoundHelper _sound;

		public event ClearAlarmReceivedHandler ClearAlarmReceived;
		public event NewAlarmReceivedHandler NewAlarmReceived;

		public FormManageAlarmsController(Navigator navigator) : base(navigator)
		{
		}

		private static AlarmSoundHelper Sound
		{
			get
			{
				if (_sound == null)
					_sound = new AlarmSoundHelper(@"AlarmSound\Settings");
				return _sound;
			}
		}

		public void EnteringForm()
		{
			_systemAlarms.AlarmRaised += OnAlarmRaised;
			_systemAlarms.AlarmCleared += OnAlarmCleared;
		}

		public void LeavingForm()
		{
			_systemAlarms.AlarmRaised -= OnAlarmRaised;
			_systemAlarms.AlarmCleared -= OnAlarmCleared;
		}

		private void OnAlarmRaised(object alarm)
		{
			NewAlarmReceivedHandler handler = NewAlarmReceived;
			if (handler != null)
				handler((IEpxAlarm)alarm);
		}

		private void OnAlarmCleared(object alarm)
		{
			ClearAlarmReceivedHandler handler = ClearAlarmReceived;
			if (handler != null)
				handler((IEpxAlarm)alarm);
		}

		public string GetPrinterAlarmDevString(string physPrinterName, string printerErrorDetail)
		{
			return RegexHelper.GetFormattedString(physPrinterName, printerErrorDetail);
		}

		public bool HasAdvancedAlarmFormat(string alarmCode)
		{
			return Cfg.GetString(cPathAdvancedFormat, alarmCode, "").Length > 0;
		}

		/// <summary>The alarm's long text in the format named for its number (a text key with the bags to fill in).</summary>
		public string GetAdvancedAlarmFormat(IDPSAlarmItem alarm)
		{
			string[] format = Cfg.GetString(cPathAdvancedFormat, alarm.Code, "").Split(',');
			return MediaSupport.Instance.GetTextStringSubst(format[0].Trim(), BagValues(alarm, format, 1));
		}

		public bool HasAlarmBagSubst(string alarmCode)
		{
			return Cfg.GetString(cPathBagSubst, alarmCode, "").Length > 0;
		}

		public string AlarmBagItemSubst(string textKey, IDPSAlarmItem alarm)
		{
			return MediaSupport.Instance.GetTextStringSubst(textKey, BagValues(alarm, Cfg.GetString(cPathBagSubst, alarm.Code, "").Split(','), 0));
		}

		private static string[] BagValues(IDPSAlarmItem alarm, string[] bags, int first)
		{
			List<string> values = new List<string>();
			for (int i = first; i < bags.Length; i++)
			{
				object value = alarm.Alarm.get_value(bags[i].Trim());
				values.Add(value == null ? "" : value.ToString());
			}
			return values.ToArray();
		}

		public bool QuietAlarmVisible
		{
			get { return Sound.IsEnabled; }
		}

		public bool QuietAlarmEnabled
		{
			get { return Sound.IsSoundActive; }
		}

		public void QuietAlarm()
		{
			Sound.Quiet();
		}

		public void HandleServiceMessaging()
		{
		}

		public void StopSound(string strAlarm)
		{
			Sound.StopSound(strAlarm);
		}

		public void StartSound(string strAlarm)
		{
			Sound.StartSound(strAlarm);
		}
	}
}
