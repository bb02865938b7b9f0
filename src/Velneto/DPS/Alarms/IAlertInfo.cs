using System.Collections.Generic;

namespace Velneto.DPS.Alarms
{
	/// <summary>An alert of the alert helper (AlertsPrivate\AlertsList): the alarm it raises, its buttons and its action.</summary>
	public interface IAlertInfo
	{
		string AlarmID { get; }
		bool Display { get; }
		int NumberOfChoices { get; }
		bool RemindMeButton { get; }
		bool ActionButton { get; }
		string ActionLabelUIKey { get; }
		string ActionType { get; }
		Dictionary<string, string> ActionSettings { get; }
		void Dismiss(bool bRemindMe);
	}
}
