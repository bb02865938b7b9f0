/*
 * A number spinner built from child controls: an ImageBox edit area holding a TransparentLabel
 * with the value, and up and down ImageButtons to its right. Every change of the value, whether
 * from the buttons, typed digits or code, goes through Value. Value clamps to Min..Max, updates
 * the label and raises ValueChanged only on a real change. LayoutParts places the parts from the
 * control's size, on creation and on each resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Handler of a control's ValueChanged event.
	/// </summary>
	public delegate void ValueChangedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// A touch number spinner: an edit box (graphic EditBoxImageKey) showing Value beside an up button over a down
	/// button (graphics UpButtonImageKey, DownButtonImageKey) that step the value by StepValue within Min..Max.
	/// Unless ReadOnly, digits typed go into the value (at most MaxLength of them).
	/// </summary>
	[CLSCompliant(false)]
	public class NumberSpinControl : KioskUserControlBase, IAutomatedTestingSupport
	{
		/// <summary>
		/// Raised only when the clamped value differs from the old one.
		/// </summary>
		public event ValueChangedEventHandler ValueChanged;

		private int _value;
		private int _min;
		private int _max = 99;
		private int _stepValue = 1;
		private int _maxLength = 2;
		private bool _readOnly;
		private bool _staticContentControl = true;
		private string _identifierForControl;
		private ImageButton _upButton;
		private ImageButton _downButton;
		private ImageBox _editBox;
		private TransparentLabel _valueLabel;

		public NumberSpinControl()
			: base()
		{
			_downButton = new ImageButton();
			_upButton = new ImageButton();
			_editBox = new ImageBox();
			_valueLabel = new TransparentLabel();
			// Layout is suspended while the children are set up; ResumeLayout(false) forces no
			// layout pass, and LayoutParts then places the parts for the current size.
			SuspendLayout();
			_downButton.Name = "downButton";
			_downButton.Click += new EventHandler(downButton_Click);
			_upButton.Name = "upButton";
			_upButton.Click += new EventHandler(upButton_Click);
			_editBox.Name = "editBox";
			_valueLabel.Name = "valueLabel";
			_valueLabel.TextAlign = ContentAlignment.MiddleCenter;
			_valueLabel.TextUseParentText = true;
			_valueLabel.Text = _value.ToString();
			// The label sits inside the edit box, which supplies its background.
			_editBox.Controls.Add(_valueLabel);
			Controls.Add(_downButton);
			Controls.Add(_editBox);
			Controls.Add(_upButton);
			BackColor = Color.Transparent;
			ResumeLayout(false);
			LayoutParts();
		}

		#region Properties

		public int Value
		{
			get { return _value; }
			set
			{
				// With 0..99, setting 120 stores 99; an equal value returns without touching the
				// label or raising the event.
				int v = Math.Max(_min, Math.Min(_max, value));
				if (v == _value) return;
				_value = v;
				_valueLabel.Text = v.ToString();
				if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		public int Min
		{
			get { return _min; }
			// Setting Min does not move Max; if Min ends above Max, the clamp in Value yields Min.
			// The value is raised through the setter, so ValueChanged fires.
			set { _min = value; if (_value < value) Value = value; }
		}

		public int Max
		{
			get { return _max; }
			set { _max = value; if (_value > value) Value = value; }
		}

		public int StepValue
		{
			get { return _stepValue; }
			set { _stepValue = value; }
		}

		/// <summary>
		/// The most digits that can be typed.
		/// </summary>
		public int MaxLength
		{
			get { return _maxLength; }
			set { _maxLength = value; }
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		public string UpButtonImageKey
		{
			get { return _upButton.DatabaseKey; }
			set { _upButton.DatabaseKey = value; LayoutParts(); }
		}

		public string DownButtonImageKey
		{
			get { return _downButton.DatabaseKey; }
			set { _downButton.DatabaseKey = value; LayoutParts(); }
		}

		public string EditBoxImageKey
		{
			get { return _editBox.DatabaseKey; }
			set { _editBox.DatabaseKey = value; }
		}

		#endregion

		private void LayoutParts()
		{
			// The buttons are squares of half the height, stacked at the right edge, and the edit
			// box takes the rest: 120×40 gives side 20, up at (100, 0), down at (100, 20) and an
			// edit box of 100×40. When the control is narrower than side, the buttons start at 0
			// and the edit box has no width.
			int side = Height / 2;
			_upButton.Bounds = new Rectangle(Math.Max(0, Width - side), 0, side, side);
			_downButton.Bounds = new Rectangle(_upButton.Left, side, side, side);
			_editBox.Bounds = new Rectangle(0, 0, _upButton.Left, Height);
			_valueLabel.Bounds = new Rectangle(0, 0, _editBox.Width, _editBox.Height);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutParts();
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			// Steps past the limits are clamped by Value, so at Max the up button changes nothing.
			Value = _value + _stepValue;
		}

		private void downButton_Click(object sender, EventArgs e)
		{
			Value = _value - _stepValue;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (_readOnly) return;
			string text = _value.ToString();
			if (char.IsDigit(e.KeyChar))
			{
				// A digit is appended to the value's text unless that text already has MaxLength
				// digits; in that case the digit starts a new number. A value of 0 is replaced
				// rather than followed. With MaxLength 2: 7 then 3 gives 73, then 5 gives 5.
				text = text.Length >= _maxLength ? e.KeyChar.ToString() : (_value == 0 ? "" : text) + e.KeyChar;
				Value = int.Parse(text);
				e.Handled = true;
			}
			else if (e.KeyChar == '\b')
			{
				// Backspace drops the last digit; from a single digit it falls back to Min: 73
				// gives 7, then Min.
				Value = text.Length <= 1 ? _min : int.Parse(text.Substring(0, text.Length - 1));
				e.Handled = true;
			}
		}

		#region IAutomatedTestingSupport

		public bool StaticContentControl
		{
			get { return _staticContentControl; }
			set { _staticContentControl = value; }
		}

		public string IdentifierForControl
		{
			get { return _identifierForControl; }
			set { _identifierForControl = value; }
		}

		#endregion
	}
}
