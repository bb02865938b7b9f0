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

		// the media confirmations of the XL active queue (165): paper, cube, board, cut sheet canvas, Brilanix folded card and cube
		public event AlarmObjectHandler ConfirmMediaAlarmReceived;
		public event AlarmObjectHandler ConfirmCubeMediaAlarmReceived;
		public event AlarmObjectHandler ConfirmBoardMediaAlarmReceived;
		public event AlarmObjectHandler ConfirmCutSheetMediaAlarmReceived;
		public event AlarmObjectHandler ConfirmBrilanixFoldedCardMediaAlarmReceived;
		public event AlarmObjectHandler ConfirmBrilanixCubeMediaAlarmReceived;
	}
}
