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
		private TransparentLabel _lblText = new TransparentLabel();
		private TransparentLabel _lblDevice = new TransparentLabel();

		public DPSAlarmItem()
		{
			Size = new Size(400, 50);
			_lblText.Bounds = new Rectangle(4, 2, 392, 26);
			_lblDevice.Bounds = new Rectangle(4, 28, 392, 20);
			foreach (TransparentLabel label in new TransparentLabel[] { _lblText, _lblDevice })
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
				_lblText.Text = MediaSupport.Instance.GetTextString("ALARMTEXT.SHORT." + Description);
				_lblDevice.Text = DeviceText;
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
