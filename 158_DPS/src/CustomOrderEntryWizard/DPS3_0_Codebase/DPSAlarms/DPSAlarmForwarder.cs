namespace Velneto.DPS.Alarms
{
	/// <summary>
	/// The order station's one alarm forwarder: the screens that act on a kind of lab alarm (the release gate of a
	/// fulfillment column, media confirmations) subscribe here; the alarm task forwards each alarm it receives.
	/// </summary>
	public class DPSAlarmForwarder
	{
		private static readonly DPSAlarmForwarder _instance = new DPSAlarmForwarder();

		public static DPSAlarmForwarder Instance
		{
			get { return _instance; }
		}

		public event AlarmObjectHandler GatingAlarmReceived;
	}
}
