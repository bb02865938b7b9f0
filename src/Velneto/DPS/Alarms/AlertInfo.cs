using System;
using System.Collections.Generic;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.Alarms
{
	/// <summary>
	/// An alert as its configuration key describes it (AlarmID, RemindMeButton, ActionButton with its label, type and
	/// ActionSettings, RequiredEnablers). It shows while its enablers are all enabled and until it is dismissed with OK;
	/// "remind me later" shows it again at the next check. The dismissal is kept in the key (TimeDismissed, RemindMeSet).
	/// </summary>
	public class AlertInfo : IAlertInfo
	{
		private const string ALERT_ALARMID_VALUE = "AlarmID";
		private const string ALERT_REMINDMEBUTTON_VALUE = "RemindMeButton";
		private const string ALERT_ACTIONBUTTON_VALUE = "ActionButton";
		private const string ALERT_ACTIONLABELUIKEY_VALUE = "ActionLabelUIKey";
		private const string ALERT_ACTIONTYPE_VALUE = "Type";
		private const string ALERT_ACTIONSETTINGS_KEY = "ActionSettings";
		private const string ALERT_REQUIREDENABLERS = "RequiredEnablers";
		private const string ALERT_TIMEDISMISSED_VALUE = "TimeDismissed";
		private const string ALERT_REMINDMESET_VALUE = "RemindMeSet";

		private string _strConfigPath;
		private Dictionary<string, string> _dictActionSettings = new Dictionary<string, string>();

		public AlertInfo(string strConfigPath)
		{
			_strConfigPath = strConfigPath;
			if (ActionButton)
			{
				foreach (string strKey in Cfg.GetValueNames(_strConfigPath + "\\" + ALERT_ACTIONSETTINGS_KEY))
					_dictActionSettings.Add(strKey, Cfg.GetString(_strConfigPath + "\\" + ALERT_ACTIONSETTINGS_KEY, strKey));
			}
		}

		public string AlarmID
		{
			get { return Cfg.GetString(_strConfigPath, ALERT_ALARMID_VALUE, ""); }
		}

		public bool RemindMeButton
		{
			get { return Cfg.GetBool(_strConfigPath, ALERT_REMINDMEBUTTON_VALUE, false); }
		}

		public bool ActionButton
		{
			get { return Cfg.GetBool(_strConfigPath, ALERT_ACTIONBUTTON_VALUE, false); }
		}

		public string ActionLabelUIKey
		{
			get { return Cfg.GetString(_strConfigPath, ALERT_ACTIONLABELUIKEY_VALUE, ""); }
		}

		public string ActionType
		{
			get { return Cfg.GetString(_strConfigPath, ALERT_ACTIONTYPE_VALUE, ""); }
		}

		public Dictionary<string, string> ActionSettings
		{
			get { return _dictActionSettings; }
		}

		/// <summary>OK, and the optional "remind me later" and action buttons.</summary>
		public int NumberOfChoices
		{
			get { return 1 + (RemindMeButton ? 1 : 0) + (ActionButton ? 1 : 0); }
		}

		public bool Display
		{
			get
			{
				foreach (string enabler in Cfg.GetValueNames(_strConfigPath + "\\" + ALERT_REQUIREDENABLERS))
				{
					if (!EnablerManager.IsDeviceEnabled(enabler))
						return false;
				}
				bool dismissed = Cfg.GetString(_strConfigPath, ALERT_TIMEDISMISSED_VALUE, "").Length > 0;
				return !dismissed || Cfg.GetBool(_strConfigPath, ALERT_REMINDMESET_VALUE, false);
			}
		}

		public void Dismiss(bool bRemindMe)
		{
			Cfg.SetString(_strConfigPath, ALERT_TIMEDISMISSED_VALUE, DateTime.Now.ToString("s"));
			Cfg.SetBool(_strConfigPath, ALERT_REMINDMESET_VALUE, bRemindMe);
		}
	}
}
