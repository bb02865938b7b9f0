using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// A touch time spinner: like NumberSpinControl, an edit box showing the time of day of Date between a down and an
	/// up button that step it by StepValue minutes (within the day).
	/// </summary>
	[CLSCompliant(false)]
	public class TimeSpinControl : KioskUserControlBase
	{
		public event ValueChangedEventHandler ValueChanged;

		private DateTime _date = DateTime.Today;
		private int _stepValue = 15;
		private bool _readOnly;
		private ImageButton _upButton;
		private ImageButton _downButton;
		private ImageBox _editBox;
		private TransparentLabel _valueLabel;

		public TimeSpinControl()
			: base()
		{
			_downButton = new ImageButton();
			_upButton = new ImageButton();
			_editBox = new ImageBox();
			_valueLabel = new TransparentLabel();
			SuspendLayout();
			_downButton.Name = "downButton";
			_downButton.Click += new EventHandler(downButton_Click);
			_upButton.Name = "upButton";
			_upButton.Click += new EventHandler(upButton_Click);
			_editBox.Name = "editBox";
			_valueLabel.Name = "valueLabel";
			_valueLabel.TextAlign = ContentAlignment.MiddleCenter;
			_valueLabel.TextUseParentText = true;
			_valueLabel.Text = _date.ToShortTimeString();
			_editBox.Controls.Add(_valueLabel);
			Controls.Add(_downButton);
			Controls.Add(_editBox);
			Controls.Add(_upButton);
			BackColor = Color.Transparent;
			ResumeLayout(false);
			LayoutParts();
		}

		/// <summary>The time shown (its time of day counts).</summary>
		public DateTime Date
		{
			get { return _date; }
			set
			{
				if (value == _date) return;
				_date = value;
				_valueLabel.Text = value.ToShortTimeString();
				if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The minutes a button press adds or takes away.</summary>
		public int StepValue
		{
			get { return _stepValue; }
			set { _stepValue = value; }
		}

		/// <summary>The buttons change nothing.</summary>
		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		private void LayoutParts()
		{
			int side = Height;
			_downButton.Bounds = new Rectangle(0, 0, side, side);
			_upButton.Bounds = new Rectangle(Math.Max(side, Width - side), 0, side, side);
			_editBox.Bounds = new Rectangle(side, 0, Math.Max(0, Width - 2 * side), Height);
			_valueLabel.Bounds = new Rectangle(0, 0, _editBox.Width, _editBox.Height);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutParts();
		}

		private void Step(int minutes)
		{
			if (_readOnly) return;
			Date = _date.Date + TimeSpan.FromMinutes(((int)_date.TimeOfDay.TotalMinutes + minutes + 24 * 60) % (24 * 60));
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			Step(_stepValue);
		}

		private void downButton_Click(object sender, EventArgs e)
		{
			Step(-_stepValue);
		}
	}
}
