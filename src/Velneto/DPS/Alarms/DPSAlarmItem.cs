using System;
using System.Drawing;
using ALARMOBJECTSLib;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Alarms
{
	/// <summary>
	/// One row of the alarms screen's list: the alarm's short text (ALARMTEXT.SHORT.NUMBER) and its device, read from
	/// the alarm's value bags (number, sourcename, componentname, boorderid, alarmclass, DVDType); selected, the row
	/// is highlighted.
	/// </summary>
	public class DPSAlarmItem : KioskUserControlBase, IDPSAlarmItem
	{
		public enum AlarmSeverity
		{
			FATAL,
			WARNING,
		}

		public enum CDAlarmState
		{
			NOTCDALARM,
			CDALARM,
		}

		private IEpxAlarm _alarm;
		// under the column headers of the alarms screen (the list stands at x 19): severity, code, description, order,
		// device, location
		private TransparentLabel _lblSeverity = new TransparentLabel();
		private TransparentLabel _lblCode = new TransparentLabel();
		private TransparentLabel _lblText = new TransparentLabel();
		private TransparentLabel _lblOrder = new TransparentLabel();
		private TransparentLabel _lblDevice = new TransparentLabel();
		private TransparentLabel _lblLocation = new TransparentLabel();

		public DPSAlarmItem()
		{
			Size = new Size(985, 40);
			_lblSeverity.Bounds = new Rectangle(1, 2, 110, 36);
			_lblCode.Bounds = new Rectangle(115, 2, 129, 36);
			_lblText.Bounds = new Rectangle(267, 2, 362, 36);
			_lblOrder.Bounds = new Rectangle(605, 2, 150, 36);
			_lblDevice.Bounds = new Rectangle(761, 2, 116, 36);
			_lblLocation.Bounds = new Rectangle(883, 2, 100, 36);
			foreach (TransparentLabel label in new TransparentLabel[] { _lblSeverity, _lblCode, _lblText, _lblOrder, _lblDevice, _lblLocation })
			{
				label.Click += delegate(object sender, EventArgs e) { OnClick(e); };
				Controls.Add(label);
			}
			UnSelectAlarm();
		}

		public IEpxAlarm Alarm
		{
			get { return _alarm; }
			set
			{
				_alarm = value;
				_lblSeverity.Text = MediaSupport.Instance.GetTextString("FormManageAlarms.Severity." + Severity);
				_lblCode.Text = Code;
				_lblText.Text = MediaSupport.Instance.GetTextString("ALARMTEXT.SHORT." + Description);
				_lblOrder.Text = OrderID < 0 ? "" : OrderID.ToString();
				_lblDevice.Text = DeviceText;
				_lblLocation.Text = Bag("sourcetype");
			}
		}

		private string Bag(string name)
		{
			object value = _alarm == null ? null : _alarm.get_value(name);
			return value == null ? "" : value.ToString();
		}

		/// <summary>The alarm number (e.g. "11-51").</summary>
		public string Code
		{
			get { return Bag("number"); }
		}

		/// <summary>The device that raised the alarm.</summary>
		public string Device
		{
			get { return Bag("sourcename"); }
		}

		public string DeviceText
		{
			get { return Bag("componentname").Length > 0 ? Bag("componentname") : Device; }
		}

		/// <summary>The order the alarm is about, or -1.</summary>
		public int OrderID
		{
			get
			{
				int orderId;
				return int.TryParse(Bag("boorderid"), out orderId) ? orderId : -1;
			}
		}

		/// <summary>The key of the alarm's texts (ALARMTEXT.SHORT/LONG.KEY): its number.</summary>
		public string Description
		{
			get { return Code; }
		}

		public AlarmSeverity Severity
		{
			get { return Bag("alarmclass") == tagAlarmClass.AlarmClass_WARNING.ToString() ? AlarmSeverity.WARNING : AlarmSeverity.FATAL; }
		}

		/// <summary>Fatal alarms sound; warnings don't.</summary>
		public bool Audible
		{
			get { return Severity == AlarmSeverity.FATAL; }
		}

		public CDAlarmState CDAlarm
		{
			get { return Bag("DVDType").Length > 0 ? CDAlarmState.CDALARM : CDAlarmState.NOTCDALARM; }
		}

		public void SelectAlarm()
		{
			BackColor = Color.FromArgb(255, 230, 150);
		}

		public void UnSelectAlarm()
		{
			BackColor = Severity == AlarmSeverity.FATAL ? Color.FromArgb(240, 190, 190) : Color.FromArgb(240, 225, 170);
		}
	}
}
