using ALARMOBJECTSLib;

namespace Velneto.DPS.Alarms
{
	/// <summary>An alarm as the alarms screen lists it: the alarm with its value bags, and its alarm number.</summary>
	public interface IDPSAlarmItem
	{
		IEpxAlarm Alarm { get; }
		string Code { get; }
	}
}
