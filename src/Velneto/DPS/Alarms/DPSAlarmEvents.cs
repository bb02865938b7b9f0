using ALARMOBJECTSLib;

namespace Velneto.DPS.Alarms
{
	/// <summary>An alarm of the system alarm collection was cleared.</summary>
	public delegate void ClearAlarmReceivedHandler(IEpxAlarm alarm);

	/// <summary>An alarm was raised in the system alarm collection.</summary>
	public delegate void NewAlarmReceivedHandler(IEpxAlarm alarm);
}
