using System.Drawing;
using Velneto.DPS.SimpleAlerts;

namespace Velneto.DPS.Alarms
{
	/// <summary>
	/// One row of the XL alarms screen's list (FormManageAlarmsXL): the alarms screen's row (DPSAlarmItem) at the XL
	/// screen's scale, its severity and CD kind in the XL screen's enums.
	/// </summary>
	public class DPSAlarmItemXL : DPSAlarmItem
	{
		public DPSAlarmItemXL()
		{
			Scale(new SizeF(1.8f, 1.2f));
		}

		public new AlarmSeverityEnum Severity
		{
			get { return base.Severity == AlarmSeverity.FATAL ? AlarmSeverityEnum.Fatal : AlarmSeverityEnum.Medium; }
		}

		public new CDAlarmType CDAlarm
		{
			get { return base.CDAlarm == CDAlarmState.CDALARM ? CDAlarmType.PictureCD : CDAlarmType.Yes; }
		}
	}
}
